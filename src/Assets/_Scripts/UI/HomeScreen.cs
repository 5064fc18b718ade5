using UnityEngine;

public class HomeScreen : MonoBehaviour
{
	#region Button Methods

	/// <summary>
	/// Quick play: choose a match, then a team
	/// </summary>
	public void QuickPlayClick()
	{
		PlayerManager.Instance.gameMode = GameMode.QuickPlay;
		MenuManager.Instance.LoadScreen(ScreenType.Home, ScreenType.SelectMatch);
	}

	/// <summary>
	/// Tournament: choose a country, then a stadium
	/// </summary>
	public void TournamentClick()
	{
		PlayerManager.Instance.gameMode = GameMode.Tournament;
		MenuManager.Instance.LoadScreen(ScreenType.Home, ScreenType.Country);
	}

	public void SettingsClick()
	{
		MenuManager.Instance.LoadScreen(ScreenType.Home, ScreenType.Settings);
	}

	public void TutorialClick()
	{
		PlayerManager.Instance.gameMode = GameMode.Tutorial;
		PlayerManager.Instance.isTutorial = true;
		MenuManager.Instance.LoadScene(SceneType.Tutorial);
	}

	public void ExitClick()
	{
		Application.Quit();
	}

	#endregion
}
