/*
 * Runs the start scene's game news against a local GameNewsServer and checks what it stores in
 * PlayerPrefs, where the ad sits (y 0 shown, 5000 hidden) and whether the icon appears. Boot opens
 * the scene, runs an optional setup step, then runs three seconds of game time. Between boots,
 * Restart keeps the prefs and the cached image, so the tests can follow one campaign over several
 * starts.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Game news on the start scene, against the game-news server on this machine.
public class NewsTest : GameTest
{
    /// <summary>
    /// Serves the given folder; the caller stops the server when it is done.
    /// </summary>
    static GameNewsServer Serve(string folder)
    {
        GameNewsServer server = new GameNewsServer(folder);
        server.Start();
        return server;
    }

    // Starts the game on "main" with the game news read from url (by default the class's server);
    // before runs once the scene is built, before its first frame.
    internal static void Boot(string url = null, Action before = null)
    {
        // A null url leaves the news source to OpenStartScene.
        OpenStartScene(url);
        before?.Invoke();
        // Three seconds gives the news download and the panel update time to finish before the
        // checks.
        UnityHost.Run(3f);
    }

    static float AdY => GameObject.Find("GameNewsAd").transform.localPosition.y;
    static string Text(string path) => GameObject.Find("GameNewsAd/" + path).GetComponent<UILabel>().text;
    static GameObject Panel => GameObject.Find("Panel-GameNews");

    [Fact]
    public void CampaignIsSavedShownWhileItsCountLastsAndAnswered()
    {
        // On the first boot the boot counter is 0; the campaign is saved with 2 shows, its store
        // URL, its texts and its image size, and only the icon appears.
        Boot();
        Assert.Equal(0, PlayerPrefs.GetInt("boot"));
        Assert.Equal(2, PlayerPrefs.GetInt("gamenewsshow"));
        Assert.Equal("market://details?id=com.dormeza.newescape", PlayerPrefs.GetString("newgameurl"));
        Assert.Equal("Get it", Text("Buttons/Yes-Button/Label"));
        Assert.Equal("Not now", Text("Buttons/No-Button/Label"));
        Assert.Equal("A new escape game", Text("Icon+Description/Label-Title"));
        Assert.Equal("Our new escape game is out.\nTry it now!", Text("Icon+Description/Label-Description"));
        // The stored image size must equal the cached file's length, which is the check the next
        // test relies on.
        Assert.Equal(PlayerPrefs.GetInt("gamenewstexsize"), new FileInfo(Application.persistentDataPath + "/gamenews.png").Length);
        Assert.NotNull(GameObject.Find("GameNewsIcon")); // the first boot shows only the icon
        Assert.Equal(5000f, AdY);

        // The second boot shows the ad and uses one show, leaving 1; its effect is destroyed after
        // a few seconds.
        Restart();
        Boot();
        Assert.Equal(1, PlayerPrefs.GetInt("boot"));
        Assert.Equal(0f, AdY);
        Assert.Equal(1, PlayerPrefs.GetInt("gamenewsshow"));
        Assert.NotNull(GameObject.Find("HolyEffect(Clone)"));
        UnityHost.Run(5f);
        Assert.Null(GameObject.Find("HolyEffect(Clone)")); // s: gone after its destroyTime
        // Yes opens the store page once, sets the remaining shows to 0 and moves the ad away.
        Panel.SendMessage("yesButtonPressed");
        Assert.Equal("market://details?id=com.dormeza.newescape", Assert.Single(UnityHost.OpenedUrls));
        Assert.Equal(0, PlayerPrefs.GetInt("gamenewsshow"));
        Assert.Equal(5000f, AdY);

        Restart();
        // With no shows left, the third boot keeps the ad hidden, but tapping the icon brings it
        // up until No is pressed.
        Boot();
        Assert.Equal(2, PlayerPrefs.GetInt("boot"));
        Assert.Equal(5000f, AdY);
        Assert.NotNull(GameObject.Find("GameNewsIcon"));
        Panel.SendMessage("iconButtonPressed");
        UnityHost.Run(1f);
        Assert.Equal(0f, AdY);
        Assert.Null(GameObject.Find("GameNewsIcon"));
        Panel.SendMessage("noButtonPressed");
        Assert.Equal(5000f, AdY);
        Assert.NotNull(GameObject.Find("GameNewsIcon"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void CachedImageIsReusedOnlyWhileItsSizeMatches()
    {
        Boot();
        // The folder holds only the text file, so this server can provide the campaign but not its
        // image.
        string folder = Directory.CreateTempSubdirectory("news-").FullName;
        File.Copy(Path.Combine(AppContext.BaseDirectory, "gamenews", "gamenewsv2.txt"), Path.Combine(folder, "gamenewsv2.txt"));
        GameNewsServer textOnly = Serve(folder);

        Restart();
        Boot(textOnly.Url);
        Assert.Equal("ready", GameNews.loadContentStatus);
        // The image cached by the first boot is reused, at width 8.
        Assert.Equal(8, GameObject.Find("GameNewsAd/Icon+Description/Texture").GetComponent<UITexture>().mainTexture.width);

        // Three bytes no longer match the stored gamenewstexsize, so the cached image is rejected.
        File.WriteAllBytes(Application.persistentDataPath + "/gamenews.png", new byte[3]);
        Restart();
        Boot(textOnly.Url);
        Assert.Equal("failed", GameNews.loadContentStatus); // downloads it again: not on this server
        textOnly.Stop();
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void NoMatchingCampaignOrNoServerShowsNothing()
    {
        // Setting iTunesID before the first frame matches no campaign, so nothing is saved or
        // shown.
        Boot(null, () => GameObject.Find("GameFunctions").GetComponent<GameFunctions>().iTunesID = "999");
        Assert.False(PlayerPrefs.HasKey("gamenewscampaignName"));
        Assert.Null(GameObject.Find("GameNewsIcon"));

        // Starting and stopping a listener on port 0 yields a port with nothing listening, so the
        // news request fails.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        closed.Stop();
        Restart();
        Boot("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/");
        Assert.Equal("failed", GameNews.loadContentStatus);
        Assert.Null(GameObject.Find("GameNewsIcon"));
        Assert.Equal(5000f, AdY);
        Assert.Empty(UnityHost.Errors);
    }
}
