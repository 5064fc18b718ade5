/*
 * Plays the menu scene and tournament matches through the Game, Match, Play and Scenes helpers. It
 * checks both the live PlayerManager data and what was written to PlayerData.dat, which Saved
 * reads back. Menu screens change behind the loading screen, so the tests wait just over two
 * seconds after a menu click before using the next screen. TournamentStadium chains the country,
 * stadium and player choices into a ready match for the win tests.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static PlayerData Saved() { return DataSerialization.Load<PlayerData>("PlayerData.dat"); }

    /// <summary>
    /// Country 1 is picked and its screen swap awaited. The stadium number is 1-based and must be
    /// unlocked, or no game scene loads.
    /// </summary>
    static MatchScene TournamentStadium(MenuManager menu, int stadium = 1)
    {
        menu.countryScreen.SelectCountryClick(1);
        Play.Frames(2.1f);
        menu.stadiumScreen.SelectStadiumClick(stadium);
        MatchScene m = Match.PickPlayer();
        Match.OnlyTarget(m, 0);
        return m;
    }

    [Fact]
    public void TheMenuShowsTheSavedProgressAndSwapsScreensBehindTheLoadingScreen()
    {
        string save = Game.Start(0);
        PlayerManager.Instance.playerData.matchPoints = 42;
        PlayerManager.Instance.playerData.musicVolume = 0.3f;
        PlayerManager.Instance.playerData.soundVolume = 0.5f;
        // Quitting and starting again on the same save folder checks that match points and both
        // volumes come back from the file and are applied.
        Host.Quit();
        Game.Start(0, save);
        MenuManager menu = Scenes.Menu.menuManager;
        Assert.Equal("42", Scenes.Menu.matchPointText.text);
        Assert.Equal(0.3f, Scenes.Menu.music.volume);
        Assert.Equal(0.5f, AudioListener.volume);

        menu.homeScreen.SettingsClick();
        // One frame after the click, the loading screen covers a home screen that is still active.
        // Only after 2.1 seconds does the settings screen stand alone.
        Play.Frame();
        Assert.True(menu.loadingScreen.gameObject.activeSelf && menu.homeScreen.gameObject.activeSelf);
        Play.Frames(2.1f);
        Assert.False(menu.loadingScreen.gameObject.activeSelf || menu.homeScreen.gameObject.activeSelf);
        Assert.True(menu.settingsScreen.gameObject.activeSelf);
    }

    [Fact]
    public void TheTournamentGoesFromACountryToAnUnlockedStadium()
    {
        Game.Start(0);
        MenuManager menu = Scenes.Menu.menuManager;
        menu.homeScreen.TournamentClick();
        Play.Frames(2.1f);
        Assert.True(menu.countryScreen.gameObject.activeSelf);
        menu.countryScreen.SelectCountryClick(1);
        Play.Frames(2.1f);
        // Stadium 2 starts locked, so the click loads nothing and LoadedScene stays -1. Stadium 1
        // loads build index 2, the game scene.
        menu.stadiumScreen.SelectStadiumClick(2);
        Assert.Equal(-1, Host.LoadedScene);

        menu.stadiumScreen.SelectStadiumClick(1);
        Assert.Equal(2, Host.LoadedScene);
        Assert.Equal("IND stadium 1", PlayerManager.Instance.CurrentStadium.stadiumName);
        Assert.Equal(TeamType.IND, PlayerManager.Instance.currentTeam.team);
    }

    [Theory]
    [InlineData(25, true)]
    [InlineData(10, false)]
    public void ALockedCountryIsUnlockedWithMatchPoints(int matchPoints, bool unlocked)
    {
        Game.Start(0);
        MenuManager menu = Scenes.Menu.menuManager;
        // Country 2 costs 20 points. With 25 the unlock leaves 25 − 20 = 5 and is saved. With 10,
        // UnlockClick shows the low match point popup, and the 10 points stay.
        menu.MatchPoint = matchPoints;
        menu.countryScreen.SelectCountryClick(2);
        Assert.True(menu.unlockCountryPopUp.gameObject.activeSelf);
        menu.unlockCountryPopUp.UnlockClick();

        Assert.Equal(unlocked, PlayerManager.Instance.playerData.countryData[1].isUnlocked);
        Assert.Equal(unlocked, Saved().countryData[1].isUnlocked);
        Assert.Equal(unlocked ? "5" : "10", Scenes.Menu.matchPointText.text);
        Assert.Equal(!unlocked, menu.lowMatchPointPopUp.gameObject.activeSelf);
    }

    [Fact]
    public void ATournamentWinGivesStarsForTheObjectivesMet()
    {
        Game.Start(0);
        Scenes.Menu.menuManager.homeScreen.TournamentClick();
        MatchScene m = TournamentStadium(Scenes.Menu.menuManager);
        // Starting the ball at 18 runs lets one cover drive win the level. The save should then
        // hold 2 stars for the stadium and country, 12 match points and stadium 2 unlocked.
        m.gameManager.currentScore = 18;
        Play.Ball(BatsmanShot.CoverDrive, false, Timing.Perfect);
        Play.Frames(4.1f);
        Assert.True(m.ui.levelClearScreen.gameObject.activeSelf);
        PlayerData saved = Saved();
        Assert.Equal(new[] { 2, 2, 12 }, new[] { saved.countryData[0].stadiumData[0].starsAchieved, saved.countryData[0].starsAchieved, saved.matchPoints });
        Assert.True(saved.countryData[0].stadiumData[1].isUnlocked);

        m.ui.levelClearScreen.ContinueClick();
        Play.Frame();
        Assert.True(Scenes.Menu.menuManager.countryScreen.gameObject.activeSelf);
        m = TournamentStadium(Scenes.Menu.menuManager);
        m.gameManager.currentScore = 19;
        Play.Ball(BatsmanShot.StraightDrive, false, Timing.Perfect);
        Play.Frames(4.1f);
        saved = Saved();
        // A second win of the same stadium adds 11 match points, 12 to 23, but the stars stay at
        // 2.
        Assert.Equal(new[] { 2, 2, 23 }, new[] { saved.countryData[0].stadiumData[0].starsAchieved, saved.countryData[0].starsAchieved, saved.matchPoints });

        m.ui.levelClearScreen.ContinueClick();
        Play.Frame();
        m = TournamentStadium(Scenes.Menu.menuManager);
        m.gameManager.currentScore = 18;
        Play.Ball(BatsmanShot.CoverDrive, false, Timing.Perfect);
        Play.Frames(4.1f);
        // A third win keeps the country at 2 stars, so stars for a stadium already won are not
        // added again.
        Assert.Equal(2, Saved().countryData[0].starsAchieved);
    }

    [Fact]
    public void WinningTheLastStadiumOfACountryClearsIt()
    {
        Game.Start(0);
        // Stadium 3 is unlocked by hand so that the last stadium of the country can be played at
        // once.
        PlayerManager.Instance.playerData.countryData[0].stadiumData[2].isUnlocked = true;
        Scenes.Menu.menuManager.homeScreen.TournamentClick();
        MatchScene m = TournamentStadium(Scenes.Menu.menuManager, 3);
        m.gameManager.currentScore = 22;
        Play.Ball(BatsmanShot.CoverDrive, false, Timing.Perfect);
        Play.Frames(4.1f);
        Assert.True(m.ui.levelClearScreen.gameObject.activeSelf);
        Assert.True(Saved().countryData[0].stadiumData[2].isLevelCleared);
    }

    [Fact]
    public void AVolumeChangeIsAppliedSavedAndShownOnThePauseScreen()
    {
        string save = Game.Start(0);
        SettingsScreen settings = Scenes.Menu.menuManager.settingsScreen;
        // Each slider method stores the volume, applies it through SetVolume and saves. So the
        // music source, AudioListener and the file all change at once.
        settings.MusicVolumeChanged(0.25f);
        settings.SoundVolumeChanged(0.75f);
        Assert.Equal(0.25f, Scenes.Menu.music.volume);
        Assert.Equal(0.75f, AudioListener.volume);
        Assert.Equal(new[] { 0.25f, 0.75f }, new[] { Saved().musicVolume, Saved().soundVolume });

        MatchScene m = Match.QuickPlay(1, save);
        // The pause screen's slider is private to VolumeScreen, so reflection reads it. It must
        // show the saved 0.25 in the new match.
        var slider = (Slider)typeof(VolumeScreen).GetField("m_MusicSlider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m.ui.pauseScreen);
        Assert.Equal(0.25f, slider.value);
        Assert.Equal(0.25f, m.music.volume);
    }

    [Fact]
    public void TheTutorialShowsAPanelPerBallWithTimeStoppedAndEndsOnTheMenu()
    {
        Game.Start(0);
        Scenes.Menu.menuManager.homeScreen.TutorialClick();
        Play.Frame();
        MatchScene m = Scenes.Match;
        for (int i = 0; i < 3; i++)
        {
            Assert.True(m.ui.tapToContinue.activeSelf);
            m.ui.tapToContinue.SetActive(false);
            m.gameManager.StartBowling();
            // Each ball is expected to open tutorial panel i with time stopped.
            // DisableCurrentTutorial restores a time scale of 1 before the swipe.
            Assert.True(Play.Until(() => m.tutorials[i].activeSelf, 5f));
            Assert.Equal(0f, Time.timeScale);
            m.tutorialManager.DisableCurrentTutorial();
            Assert.Equal(1f, Time.timeScale);
            Play.Swipe(BatsmanShot.Pull);
            Assert.True(Play.Until(() => !m.striker.Collider.enabled, 1f));
            // After the pull, the striker's collider turns off and the ball is expected to leave
            // at speed 30.
            Assert.Equal(30f, m.gameManager.Ball.RigidBody.velocity.magnitude, 3);
            Play.Until(() => m.ui.tapToContinue.activeSelf || m.tutorials[3].activeSelf, 10f);
        }
        // After three balls, panel 3 replaces the tap-to-continue prompt. Completing it loads
        // build index 0, the menu.
        Assert.True(m.tutorials[3].activeSelf);
        Assert.False(m.ui.tapToContinue.activeSelf);

        m.tutorialManager.TutorialCompletedClick();
        Assert.Equal(0, Host.LoadedScene);
        Assert.NotNull(Scenes.Menu);
    }

    [Theory]
    [InlineData(SceneType.Menu, 0)]
    [InlineData(SceneType.Tutorial, 1)]
    [InlineData(SceneType.Game, 2)]
    public void LoadSceneLoadsTheSceneOfThatBuildIndex(SceneType scene, int index)
    {
        Play.Start(System.IO.Path.GetTempPath(), 3);
        // UIManagerBase.LoadScene is expected to load a build index equal to the scene: Menu 0,
        // Tutorial 1 and Game 2.
        new GameObject("UI").AddComponent<UIManagerBase>().LoadScene(scene);
        Assert.Equal(index, Host.LoadedScene);
    }
}
