using UnityEngine;

public class StadiumScreen : MonoBehaviour
{
	#region Button Methods

	public void BackClick()
	{
		MenuManager.Instance.LoadScreen(ScreenType.Stadium, ScreenType.Country);
	}

	/// <summary>
	/// Play the stadium (1-based, as currentStadiumIndex is read) of the current country if it is unlocked
	/// </summary>
	public void SelectStadiumClick(int stadium)
	{
		PlayerManager _playerManager = PlayerManager.Instance;

		if(_playerManager.playerData.currentCountryData.stadiumData[stadium - 1].isUnlocked)
		{
			_playerManager.currentStadiumIndex = stadium;
			MenuManager.Instance.LoadScene(SceneType.Game);
		}
	}

	#endregion
}
