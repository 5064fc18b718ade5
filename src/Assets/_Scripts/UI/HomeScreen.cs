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

	#endregion
}
