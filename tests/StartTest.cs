using UnityEngine;
using Xunit;

// The start scene "main", loaded as the example does, with the game-news server on this machine.
public class StartTest : GameTest
{
    [Fact]
    public void StartSceneRunsCleanAndSelectLevelShowsTheThemeMenu()
    {
        OpenStartScene();
        UnityHost.Run(3f);
        Assert.Empty(UnityHost.Errors);
        Assert.Equal("newescape", PlayerPrefs.GetString("gamenewscampaignName"));

        Assert.True(Tap(GameObject.Find("SelectLevelButton")));
        UnityHost.Step();
        Assert.NotNull(GameObject.Find("ThemeSelectMenu/MensionButton"));
        Assert.Null(GameObject.Find("MainMenu"));
        Assert.Empty(UnityHost.Errors);
    }
}
