using UnityEngine;

public class SelectMatchScreen : MonoBehaviour
{
	#region Button Methods

	public void BackClick()
	{
		MenuManager.Instance.LoadScreen(ScreenType.SelectMatch, ScreenType.Home);
	}

	/// <summary>
	/// Choose the quick play match (1-based, as CurrentStadium reads it)
	/// </summary>
	public void SelectMatchClick(int match)
	{
		PlayerManager.Instance.currentQuickPlayIndex = match;
		MenuManager.Instance.LoadScreen(ScreenType.SelectMatch, ScreenType.SelectTeam);
	}

	#endregion
}
