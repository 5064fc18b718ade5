/*
 * Drives Quick Play from the menu into a match and checks each stage of a ball: the delivery, the
 * shot picked by the swipe, timing and power, fielding, boundaries and the end of the match. Every
 * test except the first starts from Match.QuickPlay, which begins on scene 0 and picks match 1,
 * team 1 and player 1. Play helpers then bowl and advance frames. Private game manager fields are
 * read through Match.Get.
 */
using UnityEngine;
using Xunit;

public class QuickPlayTests
{
    [Fact]
    public void QuickPlayFromTheMenuReachesTheGameSceneWithTheMatchsStadiumAndTheChosenTeam()
    {
        Game.Start(0);
        MenuManager menu = Scenes.Menu.menuManager;
        menu.homeScreen.QuickPlayClick();
        Play.Frames(2.1f);
        Assert.True(menu.selectMatchScreen.gameObject.activeSelf);
        // Match 2 and team 3 are used here instead of the helper's defaults, so the stadium and
        // both sides below come from that match.
        menu.selectMatchScreen.SelectMatchClick(2);
        Play.Frames(2.1f);
        menu.selectTeamScreen.SelectTeamClick(3);
        Play.Frame();

        // Scene index 2 is the game scene that is loaded after the team is picked.
        Assert.Equal(2, Host.LoadedScene);
        Assert.Equal("ZA stadium 1", PlayerManager.Instance.CurrentStadium.stadiumName);
        Assert.Equal(TeamType.WI, PlayerManager.Instance.currentTeam.team);
        Assert.Equal(TeamType.ZA, PlayerManager.Instance.oppositeTeam.team);
        Assert.StartsWith("Target: 18", Scenes.Match.objectives.text);
    }

    [Fact]
    public void PickingAPlayerStartsTheGame()
    {
        MatchScene m = Match.QuickPlay();

        Assert.Equal("IND player 1", PlayerManager.Instance.currentPlayer.playerName);
        Assert.True(m.striker.gameObject.activeInHierarchy);
        // With match 1 the target is 18 with 6 balls, the numbers the end-of-match cases build on.
        Assert.Equal("18", m.target.text);
        Assert.Equal("6", m.ballsRemaining.text);
        Assert.True(Match.Played(m.commentary, "Match start"));
        Assert.True(m.ui.tapToContinue.activeSelf);
    }

    [Fact]
    public void ABallIsBowledAtABallTargetWithTheCameraOnTheBatsman()
    {
        MatchScene m = Match.QuickPlay();
        // The prompt shown at match start is hidden before bowling is started directly.
        m.ui.tapToContinue.SetActive(false);
        m.gameManager.StartBowling();
        // The ball reference is used as a bool here, so the wait lasts until a ball object exists,
        // giving up after 3f.
        Assert.True(Play.Until(() => m.gameManager.Ball, 3f));

        Ball ball = m.gameManager.Ball;
        Vector3 toTarget = (m.ballManager.CurrentTarget.position - ball.transform.position).normalized;
        // A dot product above 0.99 between unit vectors keeps the velocity within about 8 degrees
        // of the line to the target.
        Assert.True(Vector3.Dot(ball.RigidBody.velocity.normalized, toTarget) > 0.99f);
        Assert.True(m.gameManager.canPlayShot);
        Assert.Equal(CameraType.ZoomBatsman, m.cameraControl.CameraType);
    }

    [Theory]
    [InlineData(BatsmanShot.LateCut)]
    [InlineData(BatsmanShot.Cut)]
    [InlineData(BatsmanShot.SquareCut)]
    [InlineData(BatsmanShot.CoverDrive)]
    [InlineData(BatsmanShot.StraightDrive)]
    [InlineData(BatsmanShot.OnDrive)]
    [InlineData(BatsmanShot.Pull)]
    [InlineData(BatsmanShot.Hook)]
    public void TheSwipePicksTheShot(BatsmanShot shot)
    {
        MatchScene m = Match.QuickPlay();
        Play.Bowl(shot, false, Timing.Perfect);

        // The striker must record the swiped shot, and the animator bool named after the enum
        // value must be set.
        Assert.Equal(shot, m.striker.BatsmanShot);
        Assert.True(m.batsmanAnimator.GetComponent<Animator>().GetBool(shot.ToString()));
    }

    [Theory]
    [InlineData(Timing.Early, false, "StraightDrive", 10f)]
    [InlineData(Timing.Perfect, false, "CoverDrive", 30f)]
    [InlineData(Timing.Late, false, "CoverDrive", 18f)]
    [InlineData(Timing.Perfect, true, "CoverDrive_6", 30f)]
    public void TheTimingPicksTheForceAndThePowerButtonTheDirection(Timing timing, bool power, string direction, float force)
    {
        MatchScene m = Match.QuickPlay();
        // Only CoverDrive is swiped. Timing alone changes the speed: Perfect gives 30 and Late 18,
        // while Early gives 10 and the StraightDrive direction.
        Play.Bowl(BatsmanShot.CoverDrive, power, timing);
        // Hit direction and speed are read only after the striker's collider turns off.
        Assert.True(Play.Until(() => !m.striker.Collider.enabled, 3f));

        Assert.Equal(direction, m.striker.ballHitDirection.gameObject.name);
        // Precision 3 compares the speeds rounded to three decimal places.
        Assert.Equal(force, m.gameManager.Ball.RigidBody.velocity.magnitude, 3);
        Assert.Equal(power, m.gameManager.isBallInAir);
        if (timing == Timing.Early)
        {
            // The slow early hit must score nothing once the ball is over.
            Play.Until(() => Play.BallOver(m), 10f);
            Assert.Equal("0", m.gameManager.thisOver[0]);
        }
    }

    [Fact]
    public void AFielderStopsAGroundBall()
    {
        MatchScene m = Match.QuickPlay();
        Play.Ball(BatsmanShot.StraightDrive, false, Timing.Perfect);

        Assert.Equal("0", m.gameManager.thisOver[0]);
        Assert.True(Match.Played(m.commentary, "straightDrive to the fielder"));
        // One of the six balls is used, so 5 remain.
        Assert.Equal(5, m.gameManager.ballsRemaining);
        Assert.True(m.ui.tapToContinue.activeSelf);
    }

    [Fact]
    public void AFielderCatchesABallInTheAir()
    {
        MatchScene m = Match.QuickPlay();
        // Power makes the same straight shot go into the air, where it is caught and fails the
        // level.
        Play.Bowl(BatsmanShot.StraightDrive, true, Timing.Late);
        Assert.True(Play.Until(() => m.gameManager.isLevelFailed, 10f));

        Assert.Equal("W", m.gameManager.thisOver[0]);
        Assert.True(Match.Played(m.commentary, "Caught"));
        Play.Frames(3.1f);
        Assert.True(m.umpire.GetBool("Out"));
    }

    [Theory]
    [InlineData("CoverDrive", "4", "coverDrive four")]
    [InlineData("PowerPull", "6", "pull six")]
    [InlineData("Leave", "0", "Ball missed")]
    public void FoursSixesAndMissesScoreThroughTheirTriggers(string ball, string runs, string commentary)
    {
        MatchScene m = Match.QuickPlay();
        // Bowling only at target 0 gives every case the same delivery.
        Match.OnlyTarget(m, 0);
        bool power = ball.StartsWith("Power");
        // A Power prefix turns power on and is stripped before parsing, so PowerPull becomes Pull
        // with power; Leave plays no shot.
        Play.Bowl(ball == "Leave" ? BatsmanShot.None : System.Enum.Parse<BatsmanShot>(ball.Replace("Power", "")), power, Timing.Perfect);
        Play.Until(() => !m.gameManager.isPlaying && m.gameManager.Ball, 10f);

        Assert.Equal(runs, m.gameManager.thisOver[0]);
        Assert.True(Match.Played(m.commentary, commentary));
        Assert.Equal(runs != "0", m.gameManager.boundary);
        // boundary is set for both 4 and 6, but only a four shows the private four text. The
        // pattern is false when the field is null.
        Assert.Equal(runs == "4", Match.Get(m.gameManager, "m_4TextGameObj") is GameObject four && four.activeSelf);
        Play.Until(() => Play.BallOver(m), 5f);
        // When the ball is over, the shared four-and-six parent is hidden again.
        Assert.False(((GameObject)Match.Get(m.gameManager, "m_4and6ParentGameObj")).activeSelf);
    }

    [Theory]
    [InlineData(18, 6, BatsmanShot.CoverDrive, "LevelClearScreen")]
    [InlineData(10, 1, BatsmanShot.StraightDrive, "LevelFailScreen")]
    [InlineData(18, 1, BatsmanShot.StraightDrive, "MatchTieScreen")]
    public void TheMatchEndsOnTheTargetOrTheLastBall(int score, int balls, BatsmanShot shot, string screen)
    {
        MatchScene m = Match.QuickPlay();
        Match.OnlyTarget(m, 0);
        m.gameManager.currentScore = score;
        m.gameManager.ballsRemaining = balls;
        // One ball decides the result. A cover drive at target 0 scored 4 above, so 18 becomes 22
        // and the level is cleared. A straight drive scored 0, so 10 on the last ball fails and 18
        // on the last ball ties.
        Play.Ball(shot, false, Timing.Perfect);
        Play.Frames(4.1f);

        FadeScreen[] screens = { m.ui.levelClearScreen, m.ui.levelFailScreen, m.ui.matchTieScreen };
        // Exactly one result screen may be active, and it must be the expected one.
        Assert.Equal(new[] { screen }, System.Array.ConvertAll(System.Array.FindAll(screens, s => s.gameObject.activeSelf), s => s.gameObject.name));
        int saved = DataSerialization.Load<PlayerData>("PlayerData.dat").matchPoints;
        // The save comes from a fresh folder, so only a cleared level shows 10 points.
        Assert.Equal(screen == "LevelClearScreen" ? 10 : 0, saved);

        ((LevelFailScreen)m.ui.levelFailScreen).ContinueClick();
        // The fail screen's continue is clicked in every case and must return to scene 0.
        Assert.Equal(0, Host.LoadedScene);
    }
}
