using UnityEngine;

public class SelectTeamScreen : MonoBehaviour
{
	#region Button Methods

	public void BackClick()
	{
		MenuManager.Instance.LoadScreen(ScreenType.SelectTeam, ScreenType.SelectMatch);
	}

	/// <summary>
	/// Play the chosen team (1-based, as TeamType counts) against the match's team
	/// </summary>
	public void SelectTeamClick(int team)
	{
		PlayerManager _playerManager = PlayerManager.Instance;

		_playerManager.homeTeam = _playerManager.teamDataList[team - 1];
		_playerManager.currentTeam = _playerManager.homeTeam;
		_playerManager.awayTeam = _playerManager.quickPlayData[_playerManager.currentQuickPlayIndex - 1].teamData;
		_playerManager.oppositeTeam = _playerManager.awayTeam;

		MenuManager.Instance.LoadScene(SceneType.Game);
	}

	#endregion
}
