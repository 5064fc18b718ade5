/*
 * Runs one batting match. It copies score, balls left, overs and this-over marks from the current
 * stadium, then drives each delivery through StartGame, StartBowling and SpawnBall. After each
 * ball, WaitAndPlayNewBall resets batsmen, ball, keeper, fielders and umpire and picks a win, a
 * loss, a second-chance offer or the next ball. In tournament mode a win unlocks the next level
 * and awards stars from fours and sixes hit against the stadium's objectives. Other scripts reach
 * it through the lazily found Instance and its public fields.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [SerializeField] private BallManager m_BallManager;

    [SerializeField] private GameObject m_Players;

    [Header("Batsman")]
    [SerializeField] private BatsmanStriker m_BatsmanStriker;
    [SerializeField] private BatsmanNonStriker m_BatsmanNonStriker;

    [Header("Wicket Keeper")]
    [SerializeField] private WicketKeeper m_WicketKeeper;
    [SerializeField] private Transform m_WicketKeeperSpawnPoint;

    [Header("Fielder")]
    public FielderController currentFieldController;

    [Header("Camera")]
    public CameraControl cameraControl;

    [Header("Umpire")]
    public Umpire umpire;
    public GameObject umpireCamera;

    [Header("Colliders & Triggers")]
    public Collider missTrigger;
    public Collider fourTrigger;
    public Collider sixTrigger;

    [Header("Wickets")]
    [SerializeField] private Wicket[] m_Wicket;

    [Header("Text animation")]
    [SerializeField] private GameObject m_4and6ParentGameObj;
    [SerializeField] private GameObject m_4TextGameObj;
    [SerializeField] private GameObject m_6TextGameObj;
    [SerializeField] private GameObject m_WicketTextGameObj;

    public static GameManager Instance
    {
        get
        {
            // Lookup is lazy, so this stays null until a GameManager exists in the scene.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// PlayNewBall only schedules a new ball while isPlaying is true, and it clears the flag.
    /// </summary>
    [HideInInspector] public bool isPlaying;
    [HideInInspector] public bool canPlayShot;
    [HideInInspector] public bool powerShot;
    [HideInInspector] public bool boundary;
    [HideInInspector] public bool isBallInAir;

    [HideInInspector] public int currentBallId;

    [HideInInspector] public Vector3 ballCatchPosition;

    [HideInInspector] public int currentScore;
    [HideInInspector] public int ballsRemaining;
    [HideInInspector] public float currentOver;

    /// <summary>
    /// Holds one mark per ball, indexed by 6 minus ballsRemaining.
    /// </summary>
    [HideInInspector] public string[] thisOver;

    [HideInInspector] public bool isLevelFailed;

    /// <summary>
    /// These counts stop at the required number, so stars can never exceed three.
    /// </summary>
    private int m_Current4s, m_Current6s;
    private int m_CurrentStarsValue;

    private int m_4sRequired, m_6sRequired;

    private int m_StarValueRequired;

    private static GameManager _instance;

    private void Start()
    {
        SetCurrentScore();

        if (PlayerManager.Instance.gameMode == GameMode.Tutorial)
        {
            PlayerManager.Instance.LoadTutorialData();
        }
    }


    private void SetCurrentScore()
    {
        isLevelFailed = false;

        currentScore = PlayerManager.Instance.CurrentStadium.currentScore;
        ballsRemaining = PlayerManager.Instance.CurrentStadium.ballsRemaining;
        currentOver = PlayerManager.Instance.CurrentStadium.currentOversCompleted;
        
        // Copying element by element keeps marks written during play out of the stadium's own
        // array.
        thisOver = new string[PlayerManager.Instance.CurrentStadium.thisOver.Length];
        for (int i = 0; i < thisOver.Length; i++)
        {
            thisOver[i] = PlayerManager.Instance.CurrentStadium.thisOver[i];
        }

        // If a type appears twice in the objectives, the later value replaces the earlier one.
        for (int i = 0; i < PlayerManager.Instance.CurrentStadium.objective.Length; i++)
        {
            switch (PlayerManager.Instance.CurrentStadium.objective[i].objectiveType)
            {
                case ObjectiveType.None:
                    break;
                case ObjectiveType.Four:
                    m_4sRequired = PlayerManager.Instance.CurrentStadium.objective[i].value;
                    break;
                case ObjectiveType.Six:
                    m_6sRequired = PlayerManager.Instance.CurrentStadium.objective[i].value;
                    break;
                case ObjectiveType.Win:
                    break;
            }
        }

        // Counts each required four and six plus one for the win. Two fours and one six required
        // gives 4, and no objectives gives 1.
        m_StarValueRequired = m_4sRequired + m_6sRequired + 1;
    }

    public void StartGame()
    {
        m_Players.SetActive(true);

        m_BatsmanStriker.SetRandomIdle();
        UIManager.Instance.inputScreen.UpdateScoreUI();
        UIManager.Instance.inputScreen.ScoreBoard(true);

        SoundManager.Instance.PlayMatchStartAudio();
    }

    public void StartBowling()
    {
        StartCoroutine(WaitAndStartBowling(1f));
    }

    /// <summary>
    /// Hides the scoreboard once the striker is ready and a ball has been set, after the delay.
    /// </summary>
    IEnumerator WaitAndStartBowling(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        m_BatsmanStriker.Ready();
        m_BallManager.SetBall();

        UIManager.Instance.inputScreen.ScoreBoard(false);
    }

    public void SpawnBall()
    {
        if(PlayerManager.Instance.gameMode == GameMode.Tutorial)
        {
            TutorialManager.Instance.ShowTutorial();
        }
        m_BallManager.SpawnBall();
        m_BatsmanNonStriker.Ready(true);
        cameraControl.CameraType = CameraType.ZoomBatsman;
    }

    private void ResetBatsman()
    {
        missTrigger.enabled = true;
        fourTrigger.enabled = true;
        sixTrigger.enabled = true;

        m_BatsmanStriker.Collider.enabled = true;

        m_BatsmanStriker.Reset();
        m_BatsmanNonStriker.Reset();
    }

    public void ResetBall()
    {
        m_BallManager.ResetBall();
    }

    public void ResetWicketKeeper()
    {
        m_WicketKeeper.moveKeeper = false;
        m_WicketKeeper.transform.position = m_WicketKeeperSpawnPoint.position;
        m_WicketKeeper.Idle();
    }

    /// <summary>
    /// The celebration and out text start at once. After waitTime the umpire signals and the umpire
    /// camera takes over, and PlayNewBall waits another waitTime. With waitTime 2, the reset comes
    /// about 4 seconds after the call.
    /// </summary>
    public void ShowUmpireOut(float waitTime)
    {
        cameraControl.CameraType = CameraType.Normal;
        m_BallManager.Celebrate();
        m_WicketKeeper.Celebrate();
        PlayTextAnimation(AnimationType.Out);
        StartCoroutine(WaitAndShowUmpireOut(waitTime));
    }
    IEnumerator WaitAndShowUmpireOut(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        umpire.PlayAnimation(AnimationType.Out);
        cameraControl.smoothFollow.gameObject.SetActive(false);
        umpireCamera.SetActive(true);
        PlayTextAnimation(AnimationType.None);
        PlayNewBall(waitTime);
    }

    /// <summary>
    /// Clearing isPlaying right after scheduling makes further calls for the same delivery do
    /// nothing.
    /// </summary>
    public void PlayNewBall(float waitTime)
    {
        if (isPlaying)
        {
            StartCoroutine(WaitAndPlayNewBall(waitTime, true));
            isPlaying = false;
        }
    }

    /// <summary>
    /// updateBall is false when ResetLastBall replays a ball whose count it has already restored.
    /// </summary>
    IEnumerator WaitAndPlayNewBall(float waitTime, bool updateBall)
    {
        yield return new WaitForSeconds(waitTime);

        if (updateBall)
        {
            UpdateBall();
        }
        
        ResetBatsman();
        ResetBall();
        ResetWicketKeeper();
        currentFieldController.Reset();
        umpire.Reset();
        
        boundary = false;
        PlayTextAnimation(AnimationType.None);

        ballCatchPosition = Vector3.zero;

        if (PlayerManager.Instance.gameMode == GameMode.Tutorial)
        {
            UIManager.Instance.tapToContinue.SetActive(true);
            TutorialManager.Instance.CheckLastTutorial();
        }
        else
        {
            // The outcome checks run in order: score above target wins, then no balls left or a
            // set fail flag ends the match, otherwise the next ball waits for a tap. Equalling the
            // target is not a win.
            if (currentScore > PlayerManager.Instance.CurrentStadium.target)
            {
                m_BatsmanStriker.StartCelebration();
                

                cameraControl.gameObject.SetActive(false);
                m_BatsmanStriker.winCamera.SetActive(true);

                StartCoroutine(WaitAndCheckStars(4f));
            }
            else if (ballsRemaining <= 0 || isLevelFailed)
            {
                m_BatsmanStriker.Lose();


                cameraControl.gameObject.SetActive(false);
                m_BatsmanStriker.loseCamera.SetActive(true);

                // A second chance is offered only when the fail flag was already set and a
                // rewarded video is ready.
                if (isLevelFailed && AdManager.Instance.IsAdAvailable())
                {
                    UIManager.Instance.oneMoreChance.ToggleScreen(FadeType.In);
                }
                else
                {
                    StartCoroutine(WaitAndCheckStars(4f));
                    // Setting the flag after starting the coroutine still works, because the
                    // coroutine waits 4 seconds before reading it.
                    isLevelFailed = true;
                    
                }
            }
            else if(!isLevelFailed)
            {
                m_BatsmanStriker.SetRandomIdle();
                UIManager.Instance.tapToContinue.SetActive(true);
            }

            // The scoreboard is shown again after every non-tutorial outcome.
            UIManager.Instance.inputScreen.ScoreBoard(true);
        }
    }

    IEnumerator WaitAndCheckStars(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if (isLevelFailed)
        {
            OpenLevelFailScreen();
        }
        else
        {
            if (PlayerManager.Instance.gameMode == GameMode.Tournament)
            {
                PlayerManager.Instance.UnlockNextLevel();

                // Stars use integer division. With 4 required and one four hit, the value 2 gives
                // 3*2/4 = 1 star. Hitting every objective gives 3.
                m_CurrentStarsValue = 1 + m_Current4s + m_Current6s;
                PlayerManager.Instance.UpdateCurrentLevelStar(3 * m_CurrentStarsValue / m_StarValueRequired);
            }
            PlayerManager.Instance.UpdateMatchPoint();
            UIManager.Instance.levelClearScreen.ToggleScreen(FadeType.In);
        }
    }

    /// <summary>
    /// Called once per delivery after the ball. It lowers the balls left, never below 0, raises the
    /// player's balls faced, advances the over, refreshes the score UI and destroys the current
    /// ball object.
    /// </summary>
    public void UpdateBall()
    {
        ballsRemaining--;
        
        if(ballsRemaining < 0)
        {
            ballsRemaining = 0;
        }

        PlayerManager.Instance.currentPlayer.ballsFaced++;

        // Overs use cricket notation. Each ball adds 0.1, and the ball that empties the over adds
        // 0.5, so 0.5 becomes 1.0.
        if (ballsRemaining <= 0)
        {
            currentOver += 0.5f;
        }
        else
        {
            currentOver += 0.1f;
        }
        UIManager.Instance.inputScreen.UpdateScoreUI();

        if (Ball != null)
        {
            Destroy(Ball.gameObject);
        }

        UIManager.Instance.inputScreen.ResetPower();
    }

    /// <summary>
    /// A negative run records a wicket as "W". Positive runs are added to both the team score and
    /// the current player's score.
    /// </summary>
    public void UpdateScore(int run)
    {
        if (run > 0)
        {
            currentScore += run;
            PlayerManager.Instance.currentPlayer.currentScore += run;
        }

        switch (run)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                if(m_Current4s < m_4sRequired)
                {
                    m_Current4s++;
                }
                break;
            case 5:
                break;
            case 6:
                if (m_Current6s < m_6sRequired)
                {
                    m_Current6s++;
                }
                break;
        }

        // With 6 balls left the mark goes in slot 0. ResetLastBall clears the same slot after
        // restoring the count.
        if(run < 0)
        {
            thisOver[6 - ballsRemaining] = "W";
        }
        else
        {
            thisOver[6 - ballsRemaining] = run.ToString();
        }
    }

    public float CurrentRunRate
    {
        get
        {
            // Balls bowled this over become a fraction of an over. With 0 completed overs, 3 balls
            // left and 12 runs, overs is 0.5 and the rate is 24.
            float overs = PlayerManager.Instance.CurrentStadium.currentOversCompleted + (1 - (ballsRemaining / 6f));
            float runRate = currentScore / overs;
            return runRate;
        }
    }

    public Transform BallHitDirection { get { return m_BatsmanStriker.ballHitDirection; } }

    public BatsmanStriker BatsmanStriker { get { return m_BatsmanStriker; } }

    public BallManager BallManager { get { return m_BallManager; } }

    public Ball Ball
    {
        get { return m_BallManager.currentBall; }
        set { m_BallManager.currentBall = value; }
    }

    public WicketKeeper WicketKeeper { get { return m_WicketKeeper; } }

    /// <summary>
    /// None hides every label. Four, Six and Out each switch on their own label without hiding the
    /// others, and Four and Six also show the shared parent.
    /// </summary>
    public void PlayTextAnimation(AnimationType animationType)
    {
        switch (animationType)
        {
            case AnimationType.None:
                m_4TextGameObj.SetActive(false);
                m_6TextGameObj.SetActive(false);
                m_4and6ParentGameObj.SetActive(false);
                m_WicketTextGameObj.SetActive(false);
                break;
            case AnimationType.Four:
                m_4TextGameObj.SetActive(true);
                m_4and6ParentGameObj.SetActive(true);
                break;
            case AnimationType.Six:
                m_6TextGameObj.SetActive(true);
                m_4and6ParentGameObj.SetActive(true);
                break;
            case AnimationType.Out:
                m_WicketTextGameObj.SetActive(true);
                break;
        }
    }

    public void OpenLevelFailScreen()
    {
        // A score exactly equal to the opponent's opens the tie screen instead of the fail screen.
        if(currentScore == PlayerManager.Instance.CurrentStadium.opponentScore)
        {
            UIManager.Instance.matchTieScreen.ToggleScreen(FadeType.In);
        }
        else
        {
            UIManager.Instance.levelFailScreen.ToggleScreen(FadeType.In);
        }
    }

    /// <summary>
    /// Undoes UpdateBall's count changes for the last delivery. The same rule applies: if no balls
    /// remained, 0.5 is taken off, so 1.0 returns to 0.5. It also clears the fail flag, restores
    /// the match camera and resets every wicket.
    /// </summary>
    public void ResetLastBall()
    {
        currentOver -= ballsRemaining <= 0 ? 0.5f : 0.1f;
        ballsRemaining += 1;
        PlayerManager.Instance.currentPlayer.ballsFaced--;
        thisOver[6 - ballsRemaining] = string.Empty;

        isLevelFailed = false;

        cameraControl.gameObject.SetActive(true);

        m_BatsmanStriker.winCamera.SetActive(false);
        m_BatsmanStriker.loseCamera.SetActive(false);

        // Passes false so the restored ball is not counted a second time.
        StartCoroutine(WaitAndPlayNewBall(1f, false));
        
        UIManager.Instance.inputScreen.UpdateScoreUI();

        for (int i = 0; i < m_Wicket.Length; i++)
        {
            m_Wicket[i].Reset();
        }
    }
}
