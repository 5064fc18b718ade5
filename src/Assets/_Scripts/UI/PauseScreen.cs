/*
 * Pause buttons: resume hides the screen and home loads the menu, and both set the time scale back
 * to 1.
 */
using UnityEngine;

public class PauseScreen : VolumeScreen
{
	#region Button Methods

	public void ResumeClick()
	{
		gameObject.SetActive(false);
		Time.timeScale = 1;
	}

	public void HomeClick()
	{
		Time.timeScale = 1;
		UIManager.Instance.LoadScene(SceneType.Menu);
	}

	#endregion
}
