/*
 * A popup whose close button hides its own game object.
 */
using UnityEngine;

public class LowMatchPointPopUp : MonoBehaviour
{
	#region Button Methods

	public void CloseClick()
	{
		gameObject.SetActive(false);
	}

	#endregion
}
