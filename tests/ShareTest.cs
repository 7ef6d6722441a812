/*
 * Exercises the start scene's social, purchase and game-over panels and GameFunctions by sending
 * their handler messages, then reads what the host recorded: SunShineNativeShare.LastShare for
 * native shares, UnityHost.OpenedUrls, LoadedScenes and Errors, Analytics.RecordedEvents and the
 * two prefs stores. Most facts call NewsTest.Boot first so that the named scene objects exist to
 * be found. The reset fact instead makes a lone GameFunctions and reads the saved PlayerPrefs.json
 * back.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

// Sharing, the game-over screen and GameFunctions, on the start scene.
public class ShareTest : GameTest
{
    /// <summary>
    /// GameObject.Find returns only active objects and accepts a hierarchy path such as
    /// "Panel-GameOver/GameOver", so the game-over fact can use a null result to show that the
    /// child is gone.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);

    [Fact]
    public void ShareTextOrPictureRateMoreGamesAndComingSoon()
    {
        NewsTest.Boot();
        // The first share uses the scene's default links and text mode, so the expected text holds
        // the full store addresses.
        Find("Panel-Social").SendMessage("share");
        Assert.Equal("Check out this game: 'mansion'\n\nAndroid: https://play.google.com/store/apps/details?id=com.dormeza.escape" +
            "\niPhone/iPad: https://itunes.apple.com/app/id1000000001", SunShineNativeShare.LastShare.Text);

        // The links are replaced and Social.Start is run again before the next share, and the
        // second text assertion expects the short links.
        GameFunctions functions = Find("GameFunctions").GetComponent<GameFunctions>();
        functions.bitlyAndroid = "https://bit.ly/a";
        functions.bitlyIOS = "https://bit.ly/i";
        Social social = functions.GetComponent<Social>();
        social.Start();
        social.shareMode = ShareMode.Image;
        Find("Panel-Social").SendMessage("share");
        // The picture share is checked only after a simulated second, by which time
        // SharePicture.png must exist under persistentDataPath.
        UnityHost.Run(1f);
        Assert.Equal("Check out this game: 'mansion'\n\nAndroid: https://bit.ly/a\niPhone/iPad: https://bit.ly/i", SunShineNativeShare.LastShare.Text);
        Assert.True(File.Exists(SunShineNativeShare.LastShare.FilePath));
        Assert.Equal(Application.persistentDataPath + "/SharePicture.png", SunShineNativeShare.LastShare.FilePath);

        functions.SendMessage("rateButton");
        functions.SendMessage("moreGames");
        Find("Panel-RequesterFan").SendMessage("comingSoonButton");
        // OpenedUrls keeps call order: the own store page from rateButton, then the developer page
        // from moreGames, then the Android subscribe page from comingSoonButton.
        Assert.Equal(new[] { "market://details?id=com.dormeza.escape", "http://play.google.com/store/apps/dev?id=0000000000000000000",
            "http://dormeza.us9.list-manage1.com/subscribe?u=YOUR_MAILCHIMP_USER_ID&id=YOUR_MAILCHIMP_LIST_ID&PLATFORM=Android" }, UnityHost.OpenedUrls);
        Assert.Empty(UnityHost.Errors);
        Find("Panel-RequesterFan").SendMessage("twFan");
        // The fan tweet carries the same share text URL-encoded, so spaces become %20 and quotes
        // become %27.
        Assert.StartsWith("https://twitter.com/intent/tweet?text=Check%20out%20this%20game%3A%20%27mansion%27", UnityHost.OpenedUrls.Last());
    }

    [Fact]
    public void FreeHintReachesTsFacebookAndGivesAHintThreeTimesANetwork()
    {
        NewsTest.Boot();
        GameObject purchase = Find("Panel-Purchase");
        // Four facebook presses yield only three sharer links and three events, so facebook counts
        // at most three. The single twitter press adds one more, which gives 3 + 1 = 4 hints.
        for (int i = 0; i < 4; i++) purchase.SendMessage("fbButtonPurchase");
        purchase.SendMessage("twButtonPurchase");
        Assert.Equal(3, UnityHost.OpenedUrls.Count(u => u.StartsWith("https://www.facebook.com/sharer/sharer.php?u=https%3A%2F%2Fplay.google.com")));
        Assert.Equal(1, UnityHost.OpenedUrls.Count(u => u.StartsWith("https://twitter.com/intent/tweet?text=")));
        Assert.Equal(3, Analytics.RecordedEvents.Count(e => e == "fbButtonFreeHint"));
        Assert.Equal(4, CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("h")); // a hint a counted share
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void RateButtonShowsOnlyAfterLevelFiveAndASecondBoot()
    {
        // The rate button shows with level 6 and a boot count of 2. The later steps show that
        // level 5, or a boot count of 1, hides it.
        PlayerPrefs.SetInt("Level", 6);
        PlayerPrefs.SetInt("boot", 1); // this start makes it 2
        NewsTest.Boot();
        GameObject panel = Find("Panel-Social");
        SocialPanel social = panel.GetComponent<SocialPanel>();
        Assert.True(social.rateBtn.activeSelf);
        Assert.Equal(0f, panel.transform.localPosition.x); // slid in at start

        PlayerPrefs.SetInt("Level", 5);
        // Hiding turns the button off at level 5, and after a second the panel has slid to x -140.
        panel.SendMessage("showHideSocial", false);
        UnityHost.Run(1f);
        Assert.False(social.rateBtn.activeSelf);
        Assert.Equal(-140f, panel.transform.localPosition.x);

        PlayerPrefs.SetInt("Level", 6);
        // With no new start, boot stays at 1, so showing the panel again at level 6 still keeps
        // the button hidden.
        PlayerPrefs.SetInt("boot", 1);
        panel.SendMessage("showHideSocial", true);
        Assert.False(social.rateBtn.activeSelf);
    }

    [Fact]
    public void GameOverShownByEndGameCallOpensStorePagesAndGoesToMain()
    {
        NewsTest.Boot();
        UnityHost.Build(() => Make("EndGame", null, typeof(EndGameCall)));
        Assert.NotNull(Find("Panel-GameOver/GameOver"));
        GameObject over = Find("Panel-GameOver");
        over.SendMessage("rateButtonPressed");
        over.SendMessage("game2ButtonPressed");
        Assert.Equal(new[] { "market://details?id=com.dormeza.escape", "market://details?id=com.dormeza.escape.yacht" }, UnityHost.OpenedUrls);
        // Only the rate press is logged under an EndScreen name; the second-game press records no
        // "EndScreen-Game 1" event.
        Assert.Contains("EndScreen-Rate", Analytics.RecordedEvents);
        Assert.DoesNotContain("EndScreen-Game 1", Analytics.RecordedEvents);

        over.SendMessage("mainMenuButtonPressed");
        // One Step lets the load run. After it, "main" appears twice in LoadedScenes and the
        // game-over child is no longer found.
        UnityHost.Step();
        Assert.Equal(new[] { "main", "main" }, UnityHost.LoadedScenes);
        Assert.Null(Find("Panel-GameOver/GameOver"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void GameFunctionsPricesTimesAndAnalyticsNames()
    {
        NewsTest.Boot();
        GameFunctions functions = Find("GameFunctions").GetComponent<GameFunctions>();
        GameFunctions.price2Hints = "0,99\u00a0€";
        GameFunctions.priceYacht = "4,99\u00a0€";
        // setPriceLabels copies the static price strings into the purchase button label and into
        // the yacht ad's price text.
        functions.SendMessage("setPriceLabels");
        Assert.Equal("0,99 €", Find("Panel-Purchase/Button-2Hints/Price/Label-Price").GetComponent<UILabel>().text);
        Assert.Equal("4,99 €", Find("Panel-MainMenuYachtAds").GetComponent<YachtAd>().yachtPrice.text);

        System.DateTime hourAgo = System.DateTime.Now.AddHours(-1), inHour = System.DateTime.Now.AddHours(1);
        // Times are passed to the minute, so the seconds drop. At 12:00:30, a start of 11:00 gives
        // 3630, inside 3600..3660, and an expiry of 13:00 gives 3570, inside 3540..3600.
        Assert.InRange(functions.timeFromStartDate(hourAgo.Year, hourAgo.Month, hourAgo.Day, hourAgo.Hour, hourAgo.Minute), 3600, 3660);
        Assert.InRange(functions.timeToExpiredDate(inHour.Year, inHour.Month, inHour.Day, inHour.Hour, inHour.Minute), 3540, 3600);

        // In send order, level 0 maps to TutorialComplete, 99 to PrisonComplete and 7 to
        // LevelComplete_7.
        foreach (int level in new[] { 0, 99, 7 }) functions.SendMessage("registerFlurry", level);
        Assert.Equal(new[] { "TutorialComplete", "PrisonComplete", "LevelComplete_7" }, Analytics.RecordedEvents.TakeLast(3));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ResetPlayerPrefsKeepsExactlyItsListedKeys()
    {
        string[] kept = { "showInstructions", "socialPostCount", "AdCDownloadStop", "mEnable_AdC", "NotifyGift", "boot", "gamenewsshow", "h" };
        for (int i = 0; i < kept.Length; i++) PlayerPrefs.SetInt(kept[i], i + 1);
        PlayerPrefs.SetInt("Level", 9);
        PlayerPrefs.SetString("gamenewscampaignName", "newescape");
        // resetPlayerPrefs must write exactly the listed keys to PlayerPrefs.json, leaving Level
        // and the campaign name out. The listed keys' int values must then read back unchanged as
        // 1 to 8.
        Make<GameFunctions>("GameFunctions").resetPlayerPrefs();

        var saved = JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(File.ReadAllText(Application.persistentDataPath + "/PlayerPrefs.json"));
        Assert.Equal(kept.OrderBy(k => k), saved.Keys.OrderBy(k => k));
        Assert.Equal(kept.Select((k, i) => i + 1), kept.Select(k => PlayerPrefs.GetInt(k)));
    }
}
