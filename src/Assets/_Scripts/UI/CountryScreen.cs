/*
 * Country screen buttons: back returns home, and choosing a country opens the unlock popup while
 * that country is locked. Otherwise it makes the country PlayerManager's current country, home
 * team and current team, then shows the stadiums.
 */
using UnityEngine;

public class CountryScreen : MonoBehaviour
{
	#region Button Methods

	public void BackClick()
	{
		MenuManager.Instance.LoadScreen(ScreenType.Country, ScreenType.Home);
	}

	/// <summary>
	/// Open the country (1-based, as currentCountryIndex is read), or offer to unlock it
	/// </summary>
	public void SelectCountryClick(int country)
	{
		PlayerManager _playerManager = PlayerManager.Instance;
		// A number larger than the array's length throws here, before any popup opens or any
		// screen changes.
		CountryData _country = _playerManager.playerData.countryData[country - 1];

		if(!_country.isUnlocked)
		{
			MenuManager.Instance.unlockCountryPopUp.Open(country);
			return;
		}

		_playerManager.currentCountryIndex = country;
		_playerManager.playerData.currentCountryData = _country;
		_playerManager.homeTeam = _country.teamData;
		_playerManager.currentTeam = _country.teamData;

		MenuManager.Instance.LoadScreen(ScreenType.Country, ScreenType.Stadium);
	}

	#endregion
}
