/*
 * Checks that progress survives a restart: the first start writes PlayerData.dat into a new
 * temporary folder, and starting again on that folder after quitting brings back the edited
 * values, including the menu's point text.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void FirstStartCreatesTheSaveAndALaterStartLoadsWhatWasSavedOnQuit()
    {
        string save = Game.Start(0);
        Assert.True(File.Exists(Path.Combine(save, "PlayerData.dat")));

        PlayerManager.Instance.playerData.matchPoints = 25;
        PlayerManager.Instance.playerData.countryData[0].stadiumData[1].starsAchieved = 2;
        Host.Quit();

        // Passing the same folder back means no new temporary folder is created.
        Game.Start(0, save);
        PlayerData loaded = PlayerManager.Instance.playerData;
        Assert.Equal(25, loaded.matchPoints);
        Assert.Equal(2, loaded.countryData[0].stadiumData[1].starsAchieved);
        Assert.Equal("25", Scenes.Menu.matchPointText.text);
    }
}
