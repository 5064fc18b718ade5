using UnityEngine;

/// <summary>
/// Values start at 1 so that (int)teamType - 1 indexes teamDataList; that array must follow this
/// order exactly, e.g. IND maps to index 0 and ENG to index 1.
/// </summary>
public enum TeamType
{
	IND = 1, ENG, WI, AUS, ZA, NZ, SL, PR, BD, AFG, IRE, NED, NA, CA, OM, UAE, KE, SC, PNG, MS, USA, NP, FI, MY, SG, TL, HK, TH, ID, MA, SR, TR, MW, MZ, RW, NG, PH, KR, JP, NL, COOK_ISLANDS, MV, MN, LK, ZW, BM, PK, BH, SA, KW, CN, VA,
	TZ, QA, FJ, TS, NO, SE, FR, SP, GR, SL1
}

public enum BallType
{
	StraighToTheFielder = 1,
	IncomingBall = 2,
	WrongTimingBall4 = 3,
	WrongTimingBall6 = 4,
	LossBall = 5,
	CaughtBall = 6,
	BowledBall = 7,
	Six = 9,
	Four = 10,
	Single = 11,
	Double = 12,
	Dot = 13,
	OneSpinInTheAir = 14,
	Wide = 15,
	Run1ByWicketKeeper = 16,
	NoBall = 17,
	FirstBounceCatch = 18
}

public enum GameMode
{
	QuickPlay,
	Tournament,
	Tutorial
}

public class PlayerManager : MonoBehaviour
{
	#region Public Fields

	// Player Data
	public PlayerData playerData;

	// Reference to the current instantiated player
	[HideInInspector]
	public GameObject player;

	/// <summary>
	/// Indexed by TeamType value minus one, so it needs at least one entry per enum member used.
	/// </summary>
	public TeamData[] teamDataList;

	/// <summary>
	/// Index referring to the last played country in tournament
	/// </summary>
	[HideInInspector]
	public int currentCountryIndex;

	/// <summary>
	/// Index referring to the last played stadium in tournament
	/// </summary>
	[HideInInspector]
	public int currentStadiumIndex;

	/// <summary>
	/// Index referring to the last played stadium in quick play mode
	/// </summary>
	[HideInInspector]
	public int currentQuickPlayIndex;

	[HideInInspector]
	public TeamData homeTeam;

	[HideInInspector]
	public TeamData awayTeam;

	[HideInInspector]
	public TeamData currentTeam;

	[HideInInspector]
	public TeamData oppositeTeam;

	[HideInInspector]
	public TeamPlayersData currentPlayer;

	[HideInInspector]
	public GameMode gameMode;

	public CountryData[] quickPlayData;

	public bool isTutorial;

	#endregion

	#region Private Fields

	[SerializeField]
	private bool m_DummyData;

	public bool testPlayer;

	#endregion

	#region Static Fields

	private static PlayerManager _instance;

	#endregion

	#region Public Properties

	public static PlayerManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<PlayerManager>();
			}
			return _instance;
		}
	}

	#endregion

	#region MonoBehaviour Methods

	/// <summary>
	/// To do some calculations before other scripts are initialized
	/// </summary>

	private void Awake()
	{
		// Only the first instance stays; any later copy destroys its own GameObject.
		if(!_instance)
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// On start all functions
	/// </summary>
	private void Start ()
	{
		// LoadData must run first because it swaps in the saved playerData; the following steps
		// then link team data onto those loaded entries.
		LoadData();
		LoadCountryData();
		LoadQuickPlayData();
		// Runs after team links are made, since it reads countryData[0].teamData.
		LoadDummyData();
		LoadTutorialData();
	}

	void LoadCountryData()
	{
		for(int i = 0; i < playerData.countryData.Length; i++)
		{
			playerData.countryData[i].teamData = teamDataList[((int)playerData.countryData[i].teamType) - 1];
		}
	}

	void LoadQuickPlayData()
	{
		for(int i = 0; i < quickPlayData.Length; i++)
		{
			quickPlayData[i].teamData = teamDataList[((int)quickPlayData[i].teamType) - 1];
		}
	}

	/// <summary>
	/// Load test data
	/// </summary>
	void LoadDummyData()
	{
		if(m_DummyData)
		{
			Instance.gameMode = GameMode.Tournament;
			currentCountryIndex = 1;
			currentStadiumIndex = 1;
			playerData.currentCountryData = playerData.countryData[0];
			homeTeam = playerData.currentCountryData.teamData;
			awayTeam = teamDataList[9];
			currentTeam = homeTeam;
			oppositeTeam = awayTeam;

		}

		// Relies on currentTeam already being set, e.g. by the dummy block above, and on it having
		// at least four players.
		if(testPlayer)
		{
			Instance.gameMode = GameMode.Tournament;
			currentPlayer = currentTeam.teamPlayersData[3];
			GameManager.Instance.StartGame();
			UIManager.Instance.inputScreen.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Load the save data if the file already exits
	/// </summary>
	private void LoadData()
	{
		if(DataSerialization.IsFileExists(playerData.FileName))
		{
			playerData = DataSerialization.Load<PlayerData>(playerData.FileName);
			ResetTempData();
		}
		else
		{
			// With no save file yet, the current defaults are written so that later loads find
			// one.
			SaveData();
		}
	}

	public void LoadTutorialData()
	{
		if(isTutorial)
		{
			Instance.gameMode = GameMode.Tutorial;
			currentCountryIndex = 1;
			currentStadiumIndex = 1;
			playerData.currentCountryData = playerData.countryData[0];
			homeTeam = playerData.currentCountryData.teamData;
			awayTeam = teamDataList[9];
			currentTeam = homeTeam;
			oppositeTeam = awayTeam;
			currentPlayer = currentTeam.teamPlayersData[0];
			GameManager.Instance.StartGame();
			UIManager.Instance.inputScreen.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Function to save the data into the save file
	/// </summary>
	public void SaveData()
	{
		DataSerialization.Save(playerData.FileName, playerData);
	}

	/// <summary>
	/// Will delete the current save file
	/// </summary>
	private void DeleteData()
	{
		DataSerialization.Save(playerData.FileName, string.Empty);
	}

	/// <summary>
	/// If the match was haults in the middle then we have to set some variables to default
	/// </summary>
	public void ResetTempData()
	{
	}

	void OnApplicationQuit()
	{
		ResetTempData();
		SaveData();
	}

	/// <summary>
	/// To Update star of the level which is recently played in tournament mode
	/// </summary>
	/// <param name="starsEarned"></param>
	public void UpdateCurrentLevelStar(int starsEarned)
	{
		// Country and stadium indices are 1-based, so a value of 1 selects element 0.
		StadiumData _currentStadium = playerData.countryData[currentCountryIndex - 1].stadiumData[currentStadiumIndex - 1];
		int _stars = _currentStadium.starsAchieved;

		// Stars are only raised, never lowered. The country total grows by the difference: 1
		// stored and 3 earned adds 2. A tie still unlocks the next level.
		if(_stars <= starsEarned)
		{
			playerData.currentCountryData.stadiumData[currentStadiumIndex - 1].starsAchieved = starsEarned;
			_currentStadium.starsAchieved = starsEarned;
			playerData.countryData[currentCountryIndex - 1].starsAchieved += starsEarned - _stars;

			UnlockNextLevel();
		}

		// Match points are added even when the stored star count stays the same.
		playerData.matchPoints += starsEarned;

		SaveData();
	}

	/// <summary>
	/// Will add match point to the player's current level
	/// </summary>
	public void UpdateMatchPoint()
	{
		playerData.matchPoints += CurrentStadium.matchPointEarn;
		SaveData();
	}

	/// <summary>
	/// After game completion will unlock next level
	/// </summary>
	public void UnlockNextLevel()
	{
		playerData.countryData[currentCountryIndex - 1].stadiumData[currentStadiumIndex - 1].isLevelCleared = true;
		// With a 1-based index, stadiumData[currentStadiumIndex] is the next stadium; the last
		// stadium has none to unlock.
		if(currentStadiumIndex < playerData.countryData[currentCountryIndex - 1].stadiumData.Length)
		{
			playerData.countryData[currentCountryIndex - 1].stadiumData[currentStadiumIndex].isUnlocked = true;
		}
	}

	/// <summary>
	/// Return currently playing level matchdata
	/// </summary>
	public StadiumData CurrentStadium
	{
		get
		{
			if(gameMode == GameMode.QuickPlay)
			{
				return quickPlayData[currentQuickPlayIndex - 1].stadiumData[0];
			}
			else if(gameMode == GameMode.Tournament)
			{
				return playerData.currentCountryData.stadiumData[currentStadiumIndex - 1];
			}

			// Tutorial and any other mode use the first quick play stadium.
			return quickPlayData[0].stadiumData[0];
		}
	}

	#endregion
}
