using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    /// A fresh start of the player with an empty save folder, on the scene of that build index.
    public static string Start(int scene, string save = null)
    {
        // A new temporary folder is used unless a save is passed in, so a restart can load earlier
        // progress.
        save = save ?? Directory.CreateTempSubdirectory("cwrs").FullName;
        Play.Start(save, 3);
        Host.SceneBuilder(scene);
        Play.Frame();
        return save;
    }
}

static class Match
{
    /// From the menu through Quick Play, the match, the first team, the objective screen and the first player.
    public static MatchScene QuickPlay(int match = 1, string save = null)
    {
        Game.Start(0, save);
        Scenes.Menu.menuManager.homeScreen.QuickPlayClick();
        // Each 2.1 second wait gets past the loading screen between two menu screens.
        Play.Frames(2.1f);
        Scenes.Menu.menuManager.selectMatchScreen.SelectMatchClick(match);
        Play.Frames(2.1f);
        Scenes.Menu.menuManager.selectTeamScreen.SelectTeamClick(1);
        return PickPlayer();
    }

    /// Through the objective screen to the first player.
    public static MatchScene PickPlayer()
    {
        Play.Frame();
        MatchScene m = Scenes.Match;
        // The objective screen is hidden directly instead of being dismissed.
        m.ui.objectiveScreen.gameObject.SetActive(false);
        m.ui.playerSelectionScreen.SelectPlayerClick(1);
        Play.Frame();
        return m;
    }

    /// Bowls only the ball target of that index (0 good length, 1 full, 2 short, 3 on the stumps).
    public static void OnlyTarget(MatchScene m, int index)
    {
        var targets = (System.Array)Get(m.ballManager, "m_BallTarget");
        // The array is built with the field's own element type, so assigning it to the typed field
        // works, which an object[] would not.
        var only = System.Array.CreateInstance(targets.GetType().GetElementType(), 1);
        only.SetValue(targets.GetValue(index), 0);
        Scenes.Set(m.ballManager, "m_BallTarget", only);
    }

    public static object Get(object target, string field)
    {
        // Only non-public instance fields declared on the runtime type are found. A private field
        // of a base type is not.
        return target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);
    }

    public static bool Played(AudioSource source, string clip)
    {
        return source.played.Exists(c => c.name == clip);
    }
}
