/*
 * Drives quick-play matches through the Match, Play and Scenes helpers, then checks what the game
 * managers, UI screens and stubbed SDKs end up holding. Most tests build a match with
 * Match.QuickPlay and press the same button methods a player would. They then advance simulated
 * time with Play.Frames, or with Play.Until, which returns whether its condition came true in
 * time, before asserting. Side effects are read back from the IronSource agent counters, the
 * played list of the commentary AudioSource and the GameManager's score fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void ABallOnTheStumpsIsBowled()
    {
        MatchScene m = Match.QuickPlay();
        Match.OnlyTarget(m, 3);
        // A ball left alone with Perfect timing is expected to hit the stumps, so within five
        // seconds the level is failed and the first slot of the over reads W.
        Play.Bowl(BatsmanShot.None, false, Timing.Perfect);
        Assert.True(Play.Until(() => m.gameManager.isLevelFailed, 5f));

        Assert.Equal("W", m.gameManager.thisOver[0]);
        Assert.True(Match.Played(m.commentary, "Bowled"));
        // The umpire's Out signal is only checked after 3.1 more seconds, so it is expected to
        // follow the wicket with a delay.
        Play.Frames(3.1f);
        Assert.True(m.umpire.GetBool("Out"));
        Play.Until(() => Play.BallOver(m), 10f);
        Assert.True(m.ui.levelFailScreen.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OneMoreChanceReplaysTheLastBallAfterARewardedVideo(bool watch)
    {
        MatchScene m = Match.QuickPlay();
        Match.OnlyTarget(m, 3);
        IronSource.Agent.rewardedVideoAvailable = true;
        // Keeping the stumps' position before lifting them one unit lets the replay branch check
        // that resetting the last ball puts the wicket back.
        Vector3 stumps = m.wicket.transform.position;
        m.wicket.transform.position += Vector3.up;
        Play.Ball(BatsmanShot.None, false, Timing.Perfect);
        Assert.True(m.ui.oneMoreChance.gameObject.activeSelf);
        // One ball has been used, so the six balls became five before the choice.
        Assert.Equal(5, m.gameManager.ballsRemaining);

        if (watch)
        {
            // WatchAdClick shows the video, and the stub counts one show. ResetLastBall then gives
            // the ball back, so six balls remain and the first slot is empty again.
            m.ui.oneMoreChance.WatchAdClick();
            Assert.Equal(1, IronSource.Agent.rewardedVideosShown);
            Assert.Equal(6, m.gameManager.ballsRemaining);
            Assert.Equal("", m.gameManager.thisOver[0]);
            Assert.Equal(stumps, m.wicket.transform.position);
            Assert.True(Play.Until(() => m.ui.tapToContinue.activeSelf, 3f));
            Assert.False(m.gameManager.isLevelFailed);
        }
        else
        {
            m.ui.oneMoreChance.DeclineClick();
            Assert.True(m.ui.levelFailScreen.gameObject.activeSelf);
        }
        // Both branches end with the one-more-chance screen faded out.
        Assert.False(m.ui.oneMoreChance.gameObject.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeUntilResumeOrHome()
    {
        MatchScene m = Match.QuickPlay();
        // PauseClick sets timeScale to 0. Resume and Home are both expected to restore 1, and Home
        // also loads build index 0, the menu.
        m.ui.inputScreen.PauseClick();
        Assert.True(m.ui.pauseScreen.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        m.ui.pauseScreen.ResumeClick();
        Assert.False(m.ui.pauseScreen.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        m.ui.inputScreen.PauseClick();
        m.ui.pauseScreen.HomeClick();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Host.LoadedScene);
        Assert.NotNull(Scenes.Menu);
    }

    [Fact]
    public void ATestPlayerGameSceneStartsOnItsOwn()
    {
        Play.Start(System.IO.Directory.CreateTempSubdirectory("cwrs").FullName, 3);
        // Unlike a menu start, this match scene is expected to choose a player on its first frame
        // and open the input screen at once, with no objective screen.
        MatchScene m = Scenes.BuildMatch(false, true);
        Play.Frame();

        Assert.Equal("IND player 4", PlayerManager.Instance.currentPlayer.playerName);
        Assert.True(m.striker.gameObject.activeInHierarchy);
        Assert.True(m.ui.inputScreen.gameObject.activeSelf);
        Assert.False(m.ui.objectiveScreen.gameObject.activeSelf);
    }

    [Fact]
    public void TheCameraFollowsZoomsAndLooksAt()
    {
        MatchScene m = Match.QuickPlay();
        // Three seconds of ZoomBatsman should settle the follow distance near 6 and the field of
        // view near 40. The camera should sit more than 5 units behind the striker on z and over a
        // unit above.
        m.cameraControl.CameraType = CameraType.ZoomBatsman;
        Play.Frames(3f);
        Assert.InRange(m.cameraControl.smoothFollow.distance, 6f, 6.1f);
        Assert.InRange(m.camera.fieldOfView, 40f, 40.5f);
        Transform camera = m.cameraControl.transform, striker = m.striker.transform;
        Assert.True(camera.position.z < striker.position.z - 5f && camera.position.y > striker.position.y + 1f);

        m.cameraControl.smoothFollow.enabled = false;
        m.cameraControl.smoothLookAt.target = m.fielders[6].transform;
        m.cameraControl.smoothLookAt.enabled = true;
        Play.Frames(2f);
        Vector3 toTarget = (m.fielders[6].transform.position - camera.position).normalized;
        // A dot product above 0.99 between the camera's forward and the direction to the target
        // means they are within about eight degrees.
        Assert.True(Vector3.Dot(camera.forward, toTarget) > 0.99f);

        // With smoothing off, the look-at is expected to face a new target after a single frame.
        m.cameraControl.smoothLookAt.smooth = false;
        m.cameraControl.smoothLookAt.target = m.fielders[0].transform;
        Play.Frame();
        toTarget = (m.fielders[0].transform.position - camera.position).normalized;
        Assert.True(Vector3.Dot(camera.forward, toTarget) > 0.99f);
    }

    [Fact]
    public void CommentaryFollowsTheShotAndTheOutcomeAndWaitsForTheLastClip()
    {
        MatchScene m = Match.QuickPlay();
        // The private shot type is set by reflection so that the shot commentary picks the hook
        // clips.
        Scenes.Set(m.striker, "m_BatsmanShotType", BatsmanShot.Hook);
        // This Catch call comes while the match-start clip is still playing, and it is missing
        // from the expected list, so a call during a clip is dropped.
        SoundManager.Instance.PlayCommentary(OutType.Catch);
        foreach (ShotType type in new[] { ShotType.StraighToTheFielder, ShotType.Four, ShotType.Six })
        {
            // The 1.1 second waits let each clip run its length, which is what the stub
            // AudioSource's isPlaying checks, before the next call.
            Play.Frames(1.1f);
            SoundManager.Instance.PlayCommentary(type);
        }
        Play.Frames(1.1f);
        SoundManager.Instance.PlayCommentary(OutType.Bowled);

        string[] played = m.commentary.played.Select(clip => clip.name).ToArray();
        Assert.Equal(new[] { "Match start", "hook to the fielder", "hook four", "hook six", "Bowled" }, played);
    }

    [Fact]
    public void AdsAndNotificationsGoThroughTheirSdks()
    {
        Play.Start(System.IO.Directory.CreateTempSubdirectory("cwrs").FullName, 3);
        IronSource.Agent.interstitialReady = true;
        IronSource.Agent.rewardedVideoAvailable = true;
        // Building scene 0 for one frame is expected to set the app key and show one interstitial
        // and one rewarded video.
        Host.SceneBuilder(0);
        Play.Frame();
        Assert.Equal(1, IronSource.Agent.interstitialsShown);
        Assert.Equal("YOUR_IRONSOURCE_APP_KEY", IronSource.Agent.appKey);
        Assert.Equal(1, IronSource.Agent.rewardedVideosShown);

        // Six calls with argument 3 raise the count of shown videos only from 1 to 3.
        for (int i = 0; i < 6; i++) AdManager.Instance.ShowRewardedVideoAd(3);
        Assert.Equal(3, IronSource.Agent.rewardedVideosShown);
        // In the 3.5 seconds after InvokeInterstitialAd(1f), the count is expected to go from 1 to
        // 4. Loading scene 0 again must leave it at 4 for the next frame.
        AdManager.Instance.InvokeInterstitialAd(1f);
        Play.Frames(3.5f);
        Assert.Equal(4, IronSource.Agent.interstitialsShown);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Play.Frame();
        Assert.Equal(4, IronSource.Agent.interstitialsShown);

        Assert.True(OneSignal.IsInitialised);
        Assert.Equal("YOUR_ONESIGNAL_APP_ID", OneSignal.AppId);
        // The settings keys are compared in the order the game added them.
        Assert.Equal(new[] { "kOSSettingsAutoPrompt", "kOSSettingsInAppLaunchURL" }, OneSignal.InitSettings.Keys);
    }

    [Theory]
    [InlineData(typeof(ScaleUpAnimation), 1f, 2f)]
    [InlineData(typeof(ScaleDownAnimation), 2f, 0.5f)]
    public void ScaleAnimationsReachTheirTargetScaleAndStop(System.Type type, float from, float to)
    {
        Play.Start(System.IO.Path.GetTempPath(), 3);
        // AddComponent with the theory's type gives either animation as a PlayAnimation. The
        // private target and speed are set by reflection before its first frame.
        var animation = (PlayAnimation)new GameObject("Badge").AddComponent(type);
        animation.transform.localScale = Vector3.one * from;
        Scenes.Set(animation, "m_TargetScale", to);
        Scenes.Set(animation, "m_Speed", 1f);
        Play.Frame();
        animation.PlayAnimationNow();
        Play.Frames(0.5f);
        // Halfway through, the scale must lie strictly between the two scales with a 0.1 margin,
        // for example 1.1 to 1.9 when scaling up from 1 to 2.
        Assert.InRange(animation.transform.localScale.x, System.Math.Min(from, to) + 0.1f, System.Math.Max(from, to) - 0.1f);
        Play.Frames(2f);
        // Two more seconds end exactly on the target, so the scale stops there and does not pass
        // it.
        Assert.Equal(Vector3.one * to, animation.transform.localScale);
    }

    [Fact]
    public void TheScoreRules()
    {
        MatchScene m = Match.QuickPlay();
        GameManager gm = m.gameManager;
        gm.UpdateScore(4);
        gm.UpdateBall();
        // One four on the first ball gives a score of 4, five balls left and one ball faced by the
        // batsman.
        Assert.Equal(new[] { 4, 5, 1 }, new[] { gm.currentScore, gm.ballsRemaining, PlayerManager.Instance.currentPlayer.ballsFaced });
        Assert.Equal("4", gm.thisOver[0]);
        // currentOver reads overs.balls, so one ball is 0.1. The run rate is runs per six balls: 4
        // × 6 / 1 = 24.
        Assert.Equal(0.1f, gm.currentOver, 4);
        Assert.Equal(24f, gm.CurrentRunRate, 4);

        gm.UpdateScore(4);
        gm.UpdateScore(6);
        gm.UpdateScore(6);
        // A -1 adds no runs and writes W into slot 1. The score is 4 + 4 + 6 + 6 = 20, and one
        // four and one six are expected to be counted.
        gm.UpdateScore(-1);
        Assert.Equal(new object[] { 1, 1, 20, "W" }, new[] { Match.Get(gm, "m_Current4s"), Match.Get(gm, "m_Current6s"), gm.currentScore, gm.thisOver[1] });

        // ResetLastBall undoes the only ball counted: six balls left, none faced, 0.0 overs and an
        // empty first slot.
        gm.ResetLastBall();
        Assert.Equal(new[] { 6, 0 }, new[] { gm.ballsRemaining, PlayerManager.Instance.currentPlayer.ballsFaced });
        Assert.Equal(0f, gm.currentOver, 4);
        Assert.Equal("", gm.thisOver[0]);

        // Six balls show as 1.0, not 0.6, and 20 runs in one over gives 20. Undoing one ball goes
        // back to 0.5, and the next ball leaves 0 remaining.
        for (int i = 0; i < 6; i++) gm.UpdateBall();
        Assert.Equal(1f, gm.currentOver, 4);
        Assert.Equal(20f, gm.CurrentRunRate, 4);
        gm.ResetLastBall();
        Assert.Equal(0.5f, gm.currentOver, 4);
        gm.UpdateBall();
        Assert.Equal(0, gm.ballsRemaining);
    }
}
