using UnityEngine;

public class UnlockCountryPopUp : MonoBehaviour
{
	#region Private Fields

	/// <summary>
	/// The country (1-based) this popup offers to unlock
	/// </summary>
	private int m_Country;

	#endregion

	#region Public Methods

	public void Open(int country)
	{
		m_Country = country;
		gameObject.SetActive(true);
	}

	#endregion

	#region Button Methods

	/// <summary>
	/// Spend the country's match points to unlock it, or show that there are too few
	/// </summary>
	public void UnlockClick()
	{
		CountryData[] _countries = PlayerManager.Instance.playerData.countryData;

		if(MenuManager.Instance.MatchPoint < _countries[m_Country - 1].matchPointsToUnlock)
		{
			MenuManager.Instance.lowMatchPointPopUp.gameObject.SetActive(true);
			return;
		}

		MenuManager.Instance.MatchPoint -= _countries[m_Country - 1].matchPointsToUnlock;
		_countries[m_Country - 1].isUnlocked = true;
		PlayerManager.Instance.SaveData();

		gameObject.SetActive(false);
	}

	public void CloseClick()
	{
		gameObject.SetActive(false);
	}

	#endregion
}
