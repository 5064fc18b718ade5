/*
 * Runs the menu scene's screens and pop-ups. It exposes a lazily found singleton, swaps which
 * screen is visible behind a two-second loading screen, and keeps the match-point label in step
 * with the player's match points. On enable it opens the country screen instead of the home screen
 * when the game mode is Tournament. On start it keeps the display from sleeping, shows the current
 * match points and calls the settings screen's SetVolume.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuManager : UIManagerBase
{
	#region Public Fields

	[Header("Screens")]
	// Screen References
	public HomeScreen homeScreen;
	public CountryScreen countryScreen;
	public StadiumScreen stadiumScreen;
	public SelectMatchScreen selectMatchScreen;
	public SelectTeamScreen selectTeamScreen;
	public LoadingScreen loadingScreen;
	public SettingsScreen settingsScreen;

	[Header("PopUps")]
    public UnlockCountryPopUp unlockCountryPopUp;
	public LowMatchPointPopUp lowMatchPointPopUp;

	#endregion

	#region Private Fields

	[Header("Other")]
	[SerializeField]
	Text m_MatchPointText;

	[Header("GameObjects")]
	[SerializeField]
	GameObject m_Stadium;

	#endregion

	#region Static Fields

	private static MenuManager _instance;

	#endregion

	#region Public Properties

	public static MenuManager Instance
	{
		get
		{
			// Searches the scene on first access and caches what it finds; while no MenuManager
			// exists the property returns null and searches again on the next access.
			if(_instance == null)
			{
				_instance = FindObjectOfType<MenuManager>();
			}
			return _instance;
		}
	}

	#endregion

	#region MonoBehaviour Methods

	private void OnEnable()
	{
		if(PlayerManager.Instance.gameMode == GameMode.Tournament)
		{
			countryScreen.gameObject.SetActive(true);
			homeScreen.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start ()
    {
		//Disable the screen time out
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

        m_MatchPointText.text = PlayerManager.Instance.playerData.matchPoints.ToString();
		settingsScreen.SetVolume();
    }

	#endregion

	#region Other Methods

	/// <summary>
	/// The setter writes the player data first and then the label, so the two agree after every
	/// set; the getter reads the player data, never the label.
	/// </summary>
	public int MatchPoint
	{
		get
		{
			return PlayerManager.Instance.playerData.matchPoints;
		}

		set
		{
			PlayerManager.Instance.playerData.matchPoints = value;
			m_MatchPointText.text = value.ToString();
		}
	}

	public void LoadScreen(ScreenType disableScreen, ScreenType enableScreen)
	{
		StartCoroutine(WaitAndEnableScreen(2f, disableScreen, enableScreen));
	}

	IEnumerator WaitAndEnableScreen(float waitTime, ScreenType disableScreen, ScreenType enableScreen)
	{
		// The loading screen covers the whole wait, both switches run only after it, and it is
		// hidden again once the swap is done.
		loadingScreen.gameObject.SetActive(true);

		yield return new WaitForSeconds(waitTime);

		switch (disableScreen)
		{
			// Home also hides the stadium object, and enabling Home shows it again. Exit changes
			// nothing in either switch, so LoadScreen(Settings, Exit) only hides the settings
			// screen behind the loading delay.
			case ScreenType.Home: homeScreen.gameObject.SetActive(false);
									m_Stadium.SetActive(false);
				break;
			case ScreenType.Country: countryScreen.gameObject.SetActive(false);
				break;
			case ScreenType.Stadium: stadiumScreen.gameObject.SetActive(false);
				break;
			case ScreenType.SelectMatch: selectMatchScreen.gameObject.SetActive(false);
				break;
			case ScreenType.SelectTeam: selectTeamScreen.gameObject.SetActive(false);
				break;
			case ScreenType.Settings: settingsScreen.gameObject.SetActive(false);
				break;
			case ScreenType.Exit: break;
			case ScreenType.UnlockCountry: unlockCountryPopUp.gameObject.SetActive(false);
				break;
			case ScreenType.LowMatchPoint: lowMatchPointPopUp.gameObject.SetActive(false);
				break;
			default: break;
		}

		switch (enableScreen)
		{
			case ScreenType.Home: homeScreen.gameObject.SetActive(true);
									m_Stadium.SetActive(true);
									break;
			case ScreenType.Country: countryScreen.gameObject.SetActive(true);
				break;
			case ScreenType.Stadium: stadiumScreen.gameObject.SetActive(true);
				break;
			case ScreenType.SelectMatch: selectMatchScreen.gameObject.SetActive(true);
				break;
			case ScreenType.SelectTeam: selectTeamScreen.gameObject.SetActive(true);
				break;
			case ScreenType.Settings: settingsScreen.gameObject.SetActive(true);
				break;
			case ScreenType.Exit: break;
			case ScreenType.UnlockCountry: unlockCountryPopUp.gameObject.SetActive(true);
				break;
			case ScreenType.LowMatchPoint: lowMatchPointPopUp.gameObject.SetActive(true);
				break;
			default: break;
		}

		loadingScreen.gameObject.SetActive(false);
	}

	#endregion

}
