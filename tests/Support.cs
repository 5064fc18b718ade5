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
        save = save ?? Directory.CreateTempSubdirectory("cwrs").FullName;
        Play.Start(save, 3);
        Host.SceneBuilder(scene);
        Play.Frame();
        return save;
    }
}
