// Starts Cricket World Real Series on the Menu scene and plays it as a person would, printing each step.
// dotnet run --project example -- [ball ...]   each ball a BatsmanShot name (LateCut … Hook), Power before it
// for a power shot (e.g. PowerPull), or Leave; with no words a fixed over.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // The save folder lives in the temp directory and is created before Play.Start points
        // persistentDataPath at it.
        string save = Path.Combine(Path.GetTempPath(), "CricketWorldRealSeries");
        Directory.CreateDirectory(save);
        Play.Start(save, 7);
        // Builds the Menu scene, index 0, before any frame runs.
        Host.SceneBuilder(0);
        Play.Frames(0.5f);
        MenuScene menu = Scenes.Menu;
        Console.WriteLine("Menu: match points " + menu.matchPointText.text);

        // Only the first argument can choose tournament or tutorial. Anything else plays quick
        // play.
        string path = args.Length > 0 && (args[0] == "tournament" || args[0] == "tutorial") ? args[0] : "quick play";
        if (path == "tutorial") return Tutorial(menu);
        if (path == "tournament")
        {
            menu.menuManager.homeScreen.TournamentClick();
            // Each click is followed by 2.5 s of frames before the next screen's click.
            Play.Frames(2.5f);
            Console.WriteLine("Tournament -> Country");
            menu.menuManager.countryScreen.SelectCountryClick(1);
            Play.Frames(2.5f);
            Console.WriteLine("Country 1 -> Stadium");
            menu.menuManager.stadiumScreen.SelectStadiumClick(1);
        }
        else
        {
            menu.menuManager.homeScreen.QuickPlayClick();
            Play.Frames(2.5f);
            Console.WriteLine("Quick Play -> Select Match");
            menu.menuManager.selectMatchScreen.SelectMatchClick(1);
            Play.Frames(2.5f);
            Console.WriteLine("Match 1 -> Select Team");
            menu.menuManager.selectTeamScreen.SelectTeamClick(1);
        }
        Play.Frames(0.5f);
        // Drops the path word. In quick play no argument equals "quick play", so every argument
        // stays as a ball.
        string[] balls = Array.FindAll(args, word => word != path);
        // The default over mixes plain shots with power shots.
        return PlayMatch(balls.Length > 0 ? balls : new[] { "CoverDrive", "PowerPull", "StraightDrive", "PowerHook", "CoverDrive", "PowerOnDrive" });
    }

    static int Tutorial(MenuScene menu)
    {
        menu.menuManager.homeScreen.TutorialClick();
        Play.Frames(0.5f);
        MatchScene m = Scenes.Match;
        Console.WriteLine("Tutorial scene: batting " + PlayerManager.Instance.currentPlayer.playerName);
        BatsmanShot[] shots = { BatsmanShot.CoverDrive, BatsmanShot.Pull, BatsmanShot.StraightDrive };
        // Each pass plays one tutorial ball. The loop ends when a ball leaves TapToContinue
        // hidden, as when the completed panel appears.
        for (int i = 0; m.ui.tapToContinue.activeSelf; i++)
        {
            m.ui.tapToContinue.SetActive(false);
            m.gameManager.StartBowling();
            // Panel i and shots[i] go together.
            GameObject panel = m.tutorials[i];
            Play.Until(() => panel.activeSelf, 10f);
            Console.WriteLine($"Panel {panel.name} shown, time scale {Time.timeScale}");
            // The panel is dismissed before the swipe, which then plays the ball.
            m.tutorialManager.DisableCurrentTutorial();
            Play.Swipe(shots[i]);
            // Also stops when the completed panel, tutorials[3], appears.
            Play.Until(() => Play.BallOver(m) || m.tutorials[3].activeSelf, 30f);
            Console.WriteLine($"Ball: {shots[i]} -> this over {m.thisOver.text}");
        }
        Console.WriteLine("Panel " + m.tutorials[3].name + " shown");
        m.tutorialManager.TutorialCompletedClick();
        Play.Frames(0.5f);
        // Prints whether the Menu scene was rebuilt with its home screen showing.
        Console.WriteLine("Back to the Menu: " + (Scenes.Menu != null && Scenes.Menu.menuManager.homeScreen.gameObject.activeSelf));
        return 0;
    }

    static int PlayMatch(string[] balls)
    {
        MatchScene m = Scenes.Match;
        PlayerManager pm = PlayerManager.Instance;
        Console.WriteLine("Game scene: " + pm.CurrentStadium.stadiumName + ", " + pm.currentTeam.teamName + " v " + pm.oppositeTeam.teamName);
        Console.WriteLine("Objectives: " + m.objectives.text.Replace("\n", ", "));
        // The objective screen is hidden and the player selection shown directly, then player 1 is
        // picked.
        m.ui.objectiveScreen.gameObject.SetActive(false);
        m.ui.playerSelectionScreen.gameObject.SetActive(true);
        m.ui.playerSelectionScreen.SelectPlayerClick(1);
        Play.Frames(0.5f);
        Console.WriteLine("Batting: " + pm.currentPlayer.playerName);

        foreach (string word in balls)
        {
            // Stops early once the match no longer waits for a tap.
            if (!m.ui.tapToContinue.activeSelf) break;
            bool power = word.StartsWith("Power");
            // "Power" is five characters, so "PowerPull" becomes "Pull" with power set. "Leave"
            // means no shot; any other unknown name makes Enum.Parse throw.
            string name = power ? word.Substring(5) : word;
            BatsmanShot shot = name == "Leave" ? BatsmanShot.None : Enum.Parse<BatsmanShot>(name);
            int score = m.gameManager.currentScore;
            Play.Ball(shot, power, Timing.Perfect);
            // Picks this ball's slot in the over. With six balls, 5 remaining gives slot 0 and 0
            // remaining gives slot 5; Min keeps the index at 5 at most.
            string last = m.gameManager.thisOver[Math.Min(5, 5 - m.gameManager.ballsRemaining)];
            // Runs are the change in score over this one ball.
            string outcome = last == "W" ? "out" : (m.gameManager.currentScore - score) + " runs";
            Console.WriteLine($"Ball: {word} -> {outcome} | score {m.score.text}, balls remaining {m.ballsRemaining.text}, this over {m.thisOver.text}");
        }

        // Waits up to 10 s for a result screen or the one-more-chance offer.
        Play.Until(() => !m.gameManager || m.ui.levelClearScreen.gameObject.activeSelf || m.ui.levelFailScreen.gameObject.activeSelf
            || m.ui.matchTieScreen.gameObject.activeSelf || m.ui.oneMoreChance.gameObject.activeSelf, 10f);
        string result = m.ui.levelClearScreen.gameObject.activeSelf ? "Level clear" : m.ui.matchTieScreen.gameObject.activeSelf ? "Match tie"
            : m.ui.levelFailScreen.gameObject.activeSelf ? "Level fail" : m.ui.oneMoreChance.gameObject.activeSelf ? "One more chance" : "Match not over";
        Console.WriteLine("Result: " + result);
        Host.Quit();
        // Read back from the save file after Host.Quit, so it shows what was written to the
        // folder.
        Console.WriteLine("Match points saved: " + DataSerialization.Load<PlayerData>(pm.playerData.FileName).matchPoints);
        return 0;
    }
}
