// The host's part of Unity: builds the Menu (0), Tutorial (1) and Game (2) scenes in code, as their scene files
// would hold them, with the serialized fields set as the inspector would set them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// References the driver uses on the Menu scene, filled by BuildMenu.
/// </summary>
public class MenuScene
{
    public PlayerManager playerManager;
    public MenuManager menuManager;
    public Text matchPointText;
    public AudioSource music;
}

/// <summary>
/// References into the built Game or Tutorial scene, for Play and Program to press, read and step.
/// </summary>
public class MatchScene
{
    public GameManager gameManager;
    public UIManager ui;
    public BallManager ballManager;
    public BatsmanStriker striker;
    public BatsmanAnimator batsmanAnimator;
    public Transform bat;
    public Bowler bowler;
    public Fielder[] fielders;
    public Collider pitch, ground, wicket;
    public Animator umpire;
    public CameraControl cameraControl;
    public Camera camera;
    public Text score, ballsRemaining, overs, thisOver, target, runRate, objectives;
    public AudioSource commentary, crowd, music;
    public TutorialManager tutorialManager;
    public GameObject[] tutorials;
}

public static class Scenes
{
    /// <summary>
    /// Z of the planes Play.Contacts checks crossings against; the ball travels toward negative z.
    /// WicketZ also places the striker's wicket and one ball target, KeeperZ the keeper, and MissZ
    /// the miss trigger. Boundary is a horizontal distance from the origin.
    /// </summary>
    public const float WicketZ = -1.2f, MissZ = -3f, KeeperZ = -8f, Boundary = 65f;

    /// <summary>
    /// These names serve as the striker's shot fields ("m_" + name and "m_" + name + "_6") and as
    /// the batsman animator bools that Play watches.
    /// </summary>
    public static readonly string[] Shots = { "LateCut", "Cut", "SquareCut", "CoverDrive", "StraightDrive", "OnDrive", "Pull", "Hook" };
    /// <summary>
    /// Angles in degrees for Shots, matched index by index, turned into directions by Flat(float).
    /// </summary>
    static readonly float[] s_ShotAngles = { -150f, -110f, -85f, -45f, 0f, 25f, 80f, 125f };

    // Each FielderType's place: angle from straight down the ground (leg side positive) and distance.
    static readonly float[,] s_FielderPlaces =
    {
        { -140f, 58f }, { -65f, 58f }, { 22f, 58f }, { 100f, 60f }, { 150f, 55f }, { 60f, 60f },
        { -95f, 22f }, { -70f, 25f }, { -8f, 26f }, { 55f, 25f }, { 95f, 22f }
    };

    /// <summary>
    /// Building one scene clears the other's reference, so Play.Frame sees no match while on the
    /// Menu.
    /// </summary>
    public static MenuScene Menu;
    public static MatchScene Match;

    /// The host's answer to SceneManager.LoadScene.
    public static void Build(int index)
    {
        // Index 0 is the Menu. Index 1 builds the Tutorial scene and any other index the Game
        // scene, both without testPlayer.
        if (index == 0) BuildMenu();
        else BuildMatch(index == 1, false);
    }

    public static MenuScene BuildMenu()
    {
        Match = null;
        // The Menu's PlayerManager has neither dummy data nor testPlayer.
        var scene = new MenuScene { playerManager = NewPlayerManager(false, false) };
        Add<AdManager>("AdManager");
        Add<SetIronSource>("IronSource");
        Add<InitOneSignal>("OneSignal");
        scene.music = Add<AudioSource>("Music");
        GameObject stadium = Obj("Stadium");

        GameObject canvas = Obj("Canvas");
        MenuManager menu = scene.menuManager = canvas.AddComponent<MenuManager>();
        // Only the home screen starts active; every other screen is created inactive.
        menu.homeScreen = Add<HomeScreen>("HomeScreen", canvas);
        menu.countryScreen = Add<CountryScreen>("CountryScreen", canvas, false);
        menu.stadiumScreen = Add<StadiumScreen>("StadiumScreen", canvas, false);
        menu.selectMatchScreen = Add<SelectMatchScreen>("SelectMatchScreen", canvas, false);
        menu.selectTeamScreen = Add<SelectTeamScreen>("SelectTeamScreen", canvas, false);
        menu.loadingScreen = Add<LoadingScreen>("LoadingScreen", canvas, false);
        // VolumeSliders returns the screen it was given, so it can be assigned in one line.
        menu.settingsScreen = VolumeSliders(Add<SettingsScreen>("SettingsScreen", canvas, false), scene.music);
        menu.unlockCountryPopUp = Add<UnlockCountryPopUp>("UnlockCountryPopUp", canvas, false);
        menu.lowMatchPointPopUp = Add<LowMatchPointPopUp>("LowMatchPointPopUp", canvas, false);
        scene.matchPointText = Add<Text>("MatchPoints", canvas);
        // Private serialized fields are filled by name through Set; a wrong name throws while the
        // scene is being built.
        Set(menu, "m_MatchPointText", scene.matchPointText);
        Set(menu, "m_Stadium", stadium);
        return Menu = scene;
    }

    /// The Game scene, or with tutorial the Tutorial scene; with testPlayer it starts on its own, its
    /// PlayerManager with dummy data and testPlayer set.
    public static MatchScene BuildMatch(bool tutorial, bool testPlayer)
    {
        Menu = null;
        var scene = new MatchScene();
        // Without testPlayer, no PlayerManager is created here.
        if (testPlayer) NewPlayerManager(true, true);
        Add<AdManager>("AdManager");
        GameManager gm = scene.gameManager = Add<GameManager>("GameManager");
        scene.music = Add<AudioSource>("Music");

        // Canvas and screens
        GameObject canvas = Obj("Canvas");
        UIManager ui = scene.ui = canvas.AddComponent<UIManager>();
        ui.objectiveScreen = Add<ObjectiveScreen>("ObjectiveScreen", canvas, false);
        Set(ui.objectiveScreen, "m_ObjectiveText", scene.objectives = Add<Text>("Objectives", ui.objectiveScreen.gameObject));
        ui.playerSelectionScreen = Add<PlayerSelectionScreen>("PlayerSelectionScreen", canvas, false);
        ui.inputScreen = Add<InputScreen>("InputScreen", canvas, false);
        GameObject input = ui.inputScreen.gameObject, scoreBoard = Obj("ScoreBoard", input, false);
        // The power button is active only outside the tutorial.
        Set(ui.inputScreen, "m_PowerButton", Obj("PowerButton", input, !tutorial));
        Set(ui.inputScreen, "m_ScoreBoard", scoreBoard);
        Set(ui.inputScreen, "m_ScoreText", scene.score = Add<Text>("Score", scoreBoard));
        Set(ui.inputScreen, "m_BallsRemainingText", scene.ballsRemaining = Add<Text>("BallsRemaining", scoreBoard));
        Set(ui.inputScreen, "m_OverText", scene.overs = Add<Text>("Overs", scoreBoard));
        Set(ui.inputScreen, "m_ThisOverText", scene.thisOver = Add<Text>("ThisOver", scoreBoard));
        Set(ui.inputScreen, "m_TargetText", scene.target = Add<Text>("Target", scoreBoard));
        Set(ui.inputScreen, "m_RunRateText", scene.runRate = Add<Text>("RunRate", scoreBoard));
        ui.pauseScreen = VolumeSliders(Add<PauseScreen>("PauseScreen", canvas, false), scene.music);
        ui.levelClearScreen = Add<LevelClearScreen>("LevelClearScreen", canvas, false);
        ui.levelFailScreen = Add<LevelFailScreen>("LevelFailScreen", canvas, false);
        // The tie screen uses the LevelFailScreen component under its own name.
        ui.matchTieScreen = Add<LevelFailScreen>("MatchTieScreen", canvas, false);
        ui.oneMoreChance = Add<OneMoreChance>("OneMoreChance", canvas, false);
        // TapToContinue starts active only in the tutorial.
        ui.tapToContinue = Obj("TapToContinue", canvas, tutorial);
        GameObject texts = Obj("4and6", canvas, false);
        Set(gm, "m_4and6ParentGameObj", texts);
        Set(gm, "m_4TextGameObj", Obj("Four", texts, false));
        Set(gm, "m_6TextGameObj", Obj("Six", texts, false));
        Set(gm, "m_WicketTextGameObj", Obj("WicketText", canvas, false));

        if (tutorial)
        {
            scene.tutorialManager = Add<TutorialManager>("TutorialManager");
            scene.tutorials = new GameObject[4];
            // Tutorial1 to Tutorial3, then TutorialCompleted at index 3, the index Program waits
            // for.
            for (int i = 0; i < 4; i++) scene.tutorials[i] = Obj(i < 3 ? "Tutorial" + (i + 1) : "TutorialCompleted", canvas, false);
            Set(scene.tutorialManager, "m_Tutorials", scene.tutorials);
        }

        // Sound
        SoundManager sound = Add<SoundManager>("SoundManager");
        Set(sound, "m_CommentaryAudioSource", scene.commentary = Add<AudioSource>("Commentary", sound.gameObject));
        Set(sound, "m_CrowdCheerAudioSource", scene.crowd = Add<AudioSource>("Crowd", sound.gameObject));
        scene.crowd.clip = Clip("Crowd cheer");
        Set(sound, "m_MatchStartAudio", new[] { Clip("Match start") });
        // Held as object so each SetValue lands on the same instance, whether ShotCommentary is a
        // class or a struct, before it is stored.
        object commentary = new SoundManager.ShotCommentary();
        foreach (FieldInfo f in typeof(SoundManager.ShotCommentary).GetFields())
        {
            // Every public field gets three one-clip lists named after it; a field Pull, say, gets
            // "Pull four".
            f.SetValue(commentary, new SoundManager.ShotAudio
            {
                straighToTheFielder = new[] { Clip(f.Name + " to the fielder") },
                four = new[] { Clip(f.Name + " four") },
                six = new[] { Clip(f.Name + " six") }
            });
        }
        Set(sound, "m_ShotCommentary", commentary);
        Set(sound, "m_OutAudio", new SoundManager.OutAudio { catchAudio = new[] { Clip("Caught") }, bowledAudio = new[] { Clip("Bowled") } });
        Set(sound, "m_BallInAir", Clip("Ball in air"));
        Set(sound, "m_BallMissed", new[] { Clip("Ball missed") });
        Set(sound, "m_LoseAudio", new[] { Clip("Lose") });
        Set(sound, "m_WinAudio", new[] { Clip("Win") });

        // Ground
        scene.pitch = Add<Collider>("Pitch");
        scene.pitch.tag = "Pitch";
        scene.ground = Add<Collider>("Ground");
        scene.ground.tag = "Ground";
        // Only the miss trigger is positioned. The four and six triggers stay at the origin, since
        // Play reaches them by distance, not position.
        gm.missTrigger = Add<Collider>("MissTrigger");
        gm.missTrigger.transform.position = new Vector3(0f, 0f, MissZ);
        gm.fourTrigger = Add<Collider>("FourTrigger");
        gm.sixTrigger = Add<Collider>("SixTrigger");
        // Each trigger gets a BallTrigger to receive the OnTriggerEnter messages Play sends.
        foreach (Collider trigger in new[] { gm.missTrigger, gm.fourTrigger, gm.sixTrigger }) trigger.gameObject.AddComponent<BallTrigger>();
        scene.wicket = Add<Collider>("Wicket", null, true, new Vector3(0f, 0.35f, WicketZ));
        // The striker's wicket comes first, then the bowler's at z 20.1.
        Set(gm, "m_Wicket", new[] { scene.wicket.gameObject.AddComponent<Wicket>(), Add<Wicket>("BowlerEndWicket", null, true, new Vector3(0f, 0.35f, 20.1f)) });

        // Camera
        GameObject cam = Obj("Camera");
        CameraControl control = gm.cameraControl = scene.cameraControl = cam.AddComponent<CameraControl>();
        cam.AddComponent<SmoothFollow>();
        cam.AddComponent<SmoothLookAt>().enabled = false;
        Set(control, "m_MainCamera", scene.camera = cam.AddComponent<Camera>());
        // Distance, height and field of view for the normal and zoomed cameras.
        Set(control, "m_NormalCamera", CameraSetting(12f, 4f, 60f));
        Set(control, "m_ZoomBatsmanCamera", CameraSetting(6f, 2f, 40f));
        Set(control, "m_FOVLerpSpeed", 2f);
        gm.umpireCamera = Obj("UmpireCamera", null, false);

        // Players
        GameObject players = Obj("Players", null, false);
        Set(gm, "m_Players", players);
        BatsmanStriker striker = scene.striker = Add<BatsmanStriker>("BatsmanStriker", players);
        striker.gameObject.AddComponent<AudioSource>();
        // Play tests the stumps only while this collider is enabled.
        striker.gameObject.AddComponent<Collider>();
        cam.GetComponent<SmoothFollow>().target = striker.transform;
        GameObject model = Obj("BatsmanModel", striker.gameObject);
        model.AddComponent<Animator>();
        scene.batsmanAnimator = model.AddComponent<BatsmanAnimator>();
        Set(scene.batsmanAnimator, "m_BatsmanStriker", striker);
        // The bat's position is a world position, set after parenting.
        Bat bat = Add<Bat>("Bat", striker.gameObject, true, new Vector3(0.4f, 0.8f, 0.4f));
        scene.bat = bat.transform;
        Set(striker, "m_BatsmanAnimator", scene.batsmanAnimator);
        Set(striker, "m_Bat", bat);
        // Each shot gets a low direction 8° up and a _6 direction 40° up, at the shot's angle.
        for (int i = 0; i < Shots.Length; i++)
        {
            Set(striker, "m_" + Shots[i], ShotDirection(striker.gameObject, Shots[i], s_ShotAngles[i], 8f));
            Set(striker, "m_" + Shots[i] + "_6", ShotDirection(striker.gameObject, Shots[i] + "_6", s_ShotAngles[i], 40f));
        }
        Set(striker, "m_BallForceEarly", 10f);
        Set(striker, "m_BallForcePerfect", 30f);
        Set(striker, "m_BallForceLate", 18f);
        Set(striker, "m_BallHit", Clip("Ball hit"));
        striker.winCamera = Obj("WinCamera", striker.gameObject, false);
        striker.loseCamera = Obj("LoseCamera", striker.gameObject, false);
        Set(gm, "m_BatsmanStriker", striker);
        Set(gm, "m_BatsmanNonStriker", Add<BatsmanNonStriker>("BatsmanNonStriker", players, true, new Vector3(1.5f, 0f, 20f), typeof(Animator)));
        Set(gm, "m_WicketKeeper", Add<WicketKeeper>("WicketKeeper", players, true, new Vector3(0f, 0f, KeeperZ), typeof(Animator)));
        Set(gm, "m_WicketKeeperSpawnPoint", Obj("WicketKeeperSpawnPoint", null, true, new Vector3(0f, 0f, KeeperZ)).transform);
        gm.umpire = Add<Umpire>("Umpire", players, true, new Vector3(1f, 0f, 22f), typeof(Animator));
        scene.umpire = gm.umpire.GetComponent<Animator>();
        Bowler bowler = scene.bowler = Add<Bowler>("Bowler", players, true, Vector3.zero, typeof(Animator));
        // The ball in the bowler's hand starts hidden.
        Set(bowler, "m_Ball", Obj("BallInHand", bowler.gameObject, false));
        Set(bowler, "m_BallIcon", Obj("BallIcon", canvas, false).transform);

        // Field
        GameObject field = Obj("Fielders");
        FielderController controller = gm.currentFieldController = field.AddComponent<FielderController>();
        scene.fielders = new Fielder[s_FielderPlaces.GetLength(0)];
        for (int i = 0; i < scene.fielders.Length; i++)
        {
            // Example row {-140, 58}: sin -140° ≈ -0.643 and cos ≈ -0.766, giving about (-37.3, 0,
            // -44.4).
            Vector3 place = Flat(s_FielderPlaces[i, 0]) * s_FielderPlaces[i, 1];
            // Row i becomes FielderType i and takes its name; the table has 11 rows.
            GameObject fielder = Obj(((FielderType)i).ToString(), field, true, place, typeof(Animator), typeof(ThirdPersonCharacter));
            // Each fielder faces the origin.
            fielder.transform.rotation = Quaternion.LookRotation(-place);
            fielder.AddComponent<NavMeshAgent>().speed = 3.5f;
            scene.fielders[i] = fielder.AddComponent<Fielder>();
            Set(scene.fielders[i], "m_FielderType", (FielderType)i);
            // The offset point sits one unit above the fielder's place.
            Set(scene.fielders[i], "m_FielderOffset", Obj("Offset", fielder, true, place + Vector3.up).transform);
        }
        Set(controller, "m_Fielders", scene.fielders);

        // Ball
        BallManager balls = scene.ballManager = Add<BallManager>("BallManager");
        Set(gm, "m_BallManager", balls);
        Set(balls, "m_BatsmanStriker", striker);
        Set(balls, "m_Bowler", bowler);
        GameObject ball = Obj("Ball", null, true, Vector3.zero, typeof(Rigidbody), typeof(Collider), typeof(TrailRenderer));
        // Gravity starts off. Predicted reads useGravity, and both Predicted and Contacts use the
        // 0.6 bounciness for bounces.
        ball.GetComponent<Rigidbody>().useGravity = false;
        ball.GetComponent<Collider>().material = new PhysicMaterial { bounciness = 0.6f };
        Set(balls, "m_BallPrefab", Host.Prefab(ball.AddComponent<Ball>()));
        Set(balls, "m_BallSpawnPoint", Obj("BallSpawnPoint", null, true, new Vector3(-0.6f, 2.2f, 20.5f)).transform);
        Set(balls, "m_BowlerSpawnPoint", Obj("BowlerSpawnPoint", null, true, new Vector3(-1f, 0f, 24f)).transform);
        Set(balls, "m_MaxBallEarlyDistance", 7f);
        // Good length, full, short, and one lined up on the stumps.
        Set(balls, "m_BallTarget", BallTargets(balls,
            (new Vector3(0f, 0f, 6f), 100f, 0.9f), (new Vector3(0.2f, 0f, 3f), 105f, 1f),
            (new Vector3(-0.2f, 0f, 9f), 95f, 0.8f), (new Vector3(0f, 0.3f, WicketZ), 100f, 1f)));
        return Match = scene;
    }

    static PlayerManager NewPlayerManager(bool dummyData, bool testPlayer)
    {
        PlayerManager pm = Add<PlayerManager>("PlayerManager");
        // Ten teams take TeamType values 1 to 10, each with four players whose PlayerType runs
        // from 0 to 3.
        pm.teamDataList = new TeamData[10];
        for (int i = 0; i < pm.teamDataList.Length; i++)
        {
            var team = (TeamType)(i + 1);
            pm.teamDataList[i] = new TeamData { teamName = team.ToString(), teamId = i + 1, team = team, teamAbbreviation = team.ToString(), teamPlayersData = new TeamPlayersData[4] };
            for (int p = 0; p < 4; p++)
            {
                pm.teamDataList[i].teamPlayersData[p] = new TeamPlayersData { playerId = p + 1, playerName = team + " player " + (p + 1), playerType = (PlayerType)p };
            }
        }
        // Saved data starts with IND unlocked, ENG locked behind 20 match points, and both volumes
        // full.
        pm.playerData = new PlayerData
        {
            musicVolume = 1f,
            soundVolume = 1f,
            countryData = new[] { Country(TeamType.IND, true, 0), Country(TeamType.ENG, false, 20) }
        };
        pm.quickPlayData = new[] { Country(TeamType.AUS, true, 0), Country(TeamType.ZA, true, 0) };
        // Each quick play country is cut to its first stadium; Resize acts on the array field
        // through ref.
        Array.Resize(ref pm.quickPlayData[0].stadiumData, 1);
        Array.Resize(ref pm.quickPlayData[1].stadiumData, 1);
        Set(pm, "m_DummyData", dummyData);
        pm.testPlayer = testPlayer;
        return pm;
    }

    static CountryData Country(TeamType team, bool unlocked, int matchPoints)
    {
        // Builds three stadiums, with only the first unlocked and target and opponent score of 18,
        // 20 and 22. Each holds one over of six empty slots, objectives to win and to hit one four
        // and one six, and earns 10 match points.
        var stadiums = new StadiumData[3];
        for (int i = 0; i < stadiums.Length; i++)
        {
            stadiums[i] = new StadiumData
            {
                stadiumName = team + " stadium " + (i + 1),
                stadiumId = team + "-" + (i + 1),
                isUnlocked = i == 0,
                opponentScore = 18 + 2 * i,
                target = 18 + 2 * i,
                ballsRemaining = 6,
                thisOver = new[] { "", "", "", "", "", "" },
                objective = new[]
                {
                    new Objective { objectiveType = ObjectiveType.Win, value = 1 },
                    new Objective { objectiveType = ObjectiveType.Four, value = 1 },
                    new Objective { objectiveType = ObjectiveType.Six, value = 1 }
                },
                matchPointEarn = 10
            };
        }
        return new CountryData { teamType = team, stadiumData = stadiums, isUnlocked = unlocked, matchPointsToUnlock = matchPoints };
    }

    /// <summary>
    /// Gives any VolumeScreen both sliders and the music source.
    /// </summary>
    static T VolumeSliders<T>(T screen, AudioSource music) where T : VolumeScreen
    {
        Set(screen, "m_MusicSlider", Add<Slider>("MusicSlider", screen.gameObject));
        Set(screen, "m_SoundSlider", Add<Slider>("SoundSlider", screen.gameObject));
        Set(screen, "m_MusicAudioSource", music);
        return screen;
    }

    static object CameraSetting(float distance, float height, float fieldOfView)
    {
        // The type is taken from CameraControl's m_NormalCamera field, so settings are made
        // without naming the type; the zoom camera gets the same type.
        object setting = Activator.CreateInstance(typeof(CameraControl).GetField("m_NormalCamera", BindingFlags.NonPublic | BindingFlags.Instance).FieldType);
        Set(setting, "distance", distance);
        Set(setting, "height", height);
        Set(setting, "cameraFieldView", fieldOfView);
        return setting;
    }

    static Array BallTargets(BallManager balls, params (Vector3 position, float velocity, float time)[] targets)
    {
        // m_BallTarget's element type is read by reflection, and one element is made per tuple.
        // Each holds an inactive marker under BallManager at the given position, plus the ball's
        // velocity and time.
        Type type = typeof(BallManager).GetField("m_BallTarget", BindingFlags.NonPublic | BindingFlags.Instance).FieldType;
        Array array = Array.CreateInstance(type.GetElementType(), targets.Length);
        for (int i = 0; i < targets.Length; i++)
        {
            object target = Activator.CreateInstance(type.GetElementType());
            Set(target, "target", Obj("BallTarget" + (i + 1), balls.gameObject, false, targets[i].position).transform);
            Set(target, "ballVelocity", targets[i].velocity);
            Set(target, "ballTime", targets[i].time);
            array.SetValue(target, i);
        }
        return array;
    }

    /// A shot's direction: its up points out to the field at the given angle and elevation.
    static Transform ShotDirection(GameObject striker, string name, float angle, float elevation)
    {
        Transform t = Obj(name, striker).transform;
        // The horizontal part is scaled by the cosine of the elevation and the vertical by its
        // sine, giving a unit vector. Angle 0 at 40° gives about (0, 0.643, 0.766).
        Vector3 flat = Flat(angle) * MathF.Cos(elevation * Mathf.Deg2Rad);
        t.rotation = Quaternion.FromToRotation(Vector3.up, flat + Vector3.up * MathF.Sin(elevation * Mathf.Deg2Rad));
        return t;
    }

    static Vector3 Flat(float angle)
    {
        // Sine goes to x and cosine to z, so 0 points along +z and 90 along +x.
        return new Vector3(MathF.Sin(angle * Mathf.Deg2Rad), 0f, MathF.Cos(angle * Mathf.Deg2Rad));
    }

    /// <summary>
    /// Every clip lasts one second.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name, length = 1f }; }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, Vector3 position = default(Vector3), params Type[] components)
    {
        var go = new GameObject(name, components);
        // Parented without keeping the world position, then given the position as a world
        // position. The active state is set last.
        go.transform.SetParent(parent == null ? null : parent.transform, false);
        go.transform.position = position;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true, Vector3 position = default(Vector3), params Type[] components) where T : Component
    {
        return Obj(name, parent, active, position, components).AddComponent<T>();
    }

    /// Sets a serialized field, private ones too, as the inspector would.
    public static void Set(object target, string field, object value)
    {
        // GetField never returns a base class's private field, so each type in the chain is
        // searched on its own, most derived first.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return;
            }
        }
        // Throws, naming the target's type, when no type in the chain declares the field.
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
