using UnityEngine;

public class FadeScreen : MonoBehaviour
{
	#region Public Methods

	/// <summary>
	/// Show the screen for FadeType.In and hide it for FadeType.Out
	/// </summary>
	public void ToggleScreen(FadeType fadeType)
	{
		gameObject.SetActive(fadeType == FadeType.In);
	}

	#endregion
}
