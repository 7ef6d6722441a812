/*
 * Exercises the hint count, the store's labels and purchases, and the yacht offer. Each test opens
 * the start scene, may load a level, and sends the same messages the game's buttons send. The hint
 * count is kept in ObscuredPrefs under key h, so tests seed it before opening and read it back to
 * see spending and buying. A purchase is paid only when PayNextPurchaseForTest is called just
 * before its button, which lets one test cover both paths. Panels count as shown at y 0 and hidden
 * at -5000, and FingerGestures.InputOn tells whether an open dialog blocks input.
 */
using System.Collections;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Hints, the store and the yacht offer, from the start scene "main" (Hints, Purchaser and
// StoreKit on the one object "Hints") and, for the hints, a level that holds its GUI and input object.
public class HintsStoreTest : GameTest
{
    // The level's GUI (Pleyer_Menu on "_GUI", Pleyer_Menu_Prison on "!!initGUI"): counts the hints it shows.
    class LevelGUI : MonoBehaviour { public int shown; void tsShowHint() => shown++; }

    static GameObject F(string name) => GameObject.Find(name);
    static float Y(string name) => F(name).transform.localPosition.y;
    static string Text(string name) => F(name).GetComponent<UILabel>().text;
    /// <summary>
    /// Both look their component up again on each read, so they stay valid after the start scene is
    /// reopened.
    /// </summary>
    static Hints H => F("Hints").GetComponent<Hints>();
    static YachtAd Ad => F("Panel-MainMenuYachtAds").GetComponent<YachtAd>();

    /// <summary>
    /// Opens the start scene and runs it for two seconds by default, so start-up and the store's
    /// first answer have taken effect.
    /// </summary>
    static void OpenMain(float seconds = 2f)
    {
        OpenStartScene();
        UnityHost.Run(seconds);
    }

    // A level after the start, with the objects Hints looks for in it.
    static LevelGUI Level(string scene)
    {
        LevelGUI gui = null;
        // The prison uses other names than the numbered levels for both the input object and the
        // GUI.
        bool prison = scene == "Prison";
        // The objects are made inside the open callback, so they belong to the new scene before
        // the single step that follows.
        UnityHost.Open(scene, () =>
        {
            Make<FingerGestures>(prison ? "!!FingerGestureObj" : "_FingerGestureObj");
            gui = Make<LevelGUI>(prison ? "!!initGUI" : "_GUI");
        });
        UnityHost.Step();
        return gui;
    }

    // What Purchaser hands StoreKit once the store answers.
    static Hashtable Labels(decimal yacht, decimal promo) => new Hashtable
    {
        { "2hints", "1,99 €" }, { "5hints", "3,99 €" }, { "yacht", "3,59 €" }, { "yachtpromo", "2,99\u00A0€" },
        { "yachtPrice", yacht }, { "yachtPromoPrice", promo }
    };

    [Fact]
    public void HintButtonAsksThenTheLevelShowsItsHintAndOneIsSpent()
    {
        // Three hints are stored before start-up, so one accepted request must leave two.
        ObscuredPrefs.SetInt("h", 3);
        OpenMain();
        LevelGUI gui = Level("Level_02");

        F("Panel-Hints").SendMessage("helperClicked"); // the helper button (HintsGUI)
        // The plural wording is used for three hints (compare the one-hint text in the next test),
        // and the open requester blocks input.
        Assert.Equal("You have 3 hints\nDo you\nwant to use one now?", Text("Label-HintsRequester"));
        Assert.Equal(0f, Y("Panel-HintsRequester"));
        Assert.False(FingerGestures.InputOn);

        // Yes sends tsShowHint to the level GUI once, spends one hint, hides the requester and
        // gives input back.
        F("Panel-HintsRequester").SendMessage("hintsRequesterYes");
        Assert.Equal(1, gui.shown);
        Assert.Equal(2, ObscuredPrefs.GetInt("h"));
        Assert.Equal(-5000f, Y("Panel-HintsRequester"));
        Assert.True(FingerGestures.InputOn);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void OneHintZeroHintsAndTheFreeRepeatInThePrison()
    {
        // With one hint, declining leaves the count at 1 and only hides the requester.
        ObscuredPrefs.SetInt("h", 1);
        OpenMain();
        Level("Level_02");
        // The message here goes to Hints itself with a step name as argument; the later steps show
        // that repeating the last step asked costs nothing.
        F("Hints").SendMessage("helperClicked", "old");
        Assert.Equal("You have one hint\nDo you\nwant to use it now?", Text("Label-HintsRequester"));
        F("Panel-HintsRequester").SendMessage("hintsRequesterNo");
        Assert.Equal(-5000f, Y("Panel-HintsRequester"));
        Assert.Equal(1, H.hints);

        // Two prisonIntro messages raise the count only from 1 to 2, so the intro grants its hint
        // once, and its panel is shown.
        LevelGUI gui = Level("Prison");
        F("Hints").SendMessage("prisonIntro");
        F("Hints").SendMessage("prisonIntro");
        Assert.Equal(2, H.hints);
        Assert.Equal(0f, Y("Panel-PrisonIntro"));
        // Yes is answered only when the requester actually opened, so a step that goes straight to
        // the purchase panel is not accepted.
        foreach (string step in new[] { "30", "40", "40", "30" })
        {
            F("Hints").SendMessage("helperClicked", step);
            if (Y("Panel-HintsRequester") == 0f) F("Panel-HintsRequester").SendMessage("hintsRequesterYes");
        }
        // "30" and "40" cost one each, "40" again is free, "30" again (not the last step asked) finds none left.
        Assert.Equal(3, gui.shown);
        // With no hints left the purchase panel is shown at y 0 and input stays blocked.
        Assert.Equal(0, ObscuredPrefs.GetInt("h"));
        Assert.Equal(0f, Y("Panel-Purchase"));
        Assert.False(FingerGestures.InputOn);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void StartUpPricesReachTheLabelsAndPaidPurchasesAddHints()
    {
        // The start-up prices reach both hint buttons and the yacht labels; the yacht price shows
        // 4,99 next to a promo of 2,99.
        OpenMain();
        Assert.Equal("1,99 €", Text("Panel-Purchase/Button-2Hints/Price/Label-Price"));
        Assert.Equal("3,99 €", Text("Panel-Purchase/Button-5Hints/Price/Label-Price"));
        Assert.Equal("4,99 €", Ad.yachtPrice.text);
        Assert.Equal("2,99 €", Ad.promoPrice.text);
        Assert.True(Ad.promoBannerMM.activeSelf); // 4.99 is over 1.2 times 2.99

        F("Panel-Purchase").SendMessage("hints5"); // unpaid
        // Two steps let the purchase result arrive; a failed purchase logs OnPurchaseFailed,
        // creates no h key and opens no requester.
        UnityHost.Step(2);
        Assert.Contains(UnityHost.Log, l => l.StartsWith("OnPurchaseFailed"));
        Assert.False(ObscuredPrefs.HasKey("h"));
        Assert.Equal(-5000f, Y("Panel-HintsRequester"));

        // Starting with no stored key, paid 2-hint and 5-hint purchases add up to 7, after which
        // the requester is open with the new count.
        foreach (string button in new[] { "hints2", "hints5" })
        {
            StandardPurchasingModule.PayNextPurchaseForTest();
            F("Panel-Purchase").SendMessage(button);
            UnityHost.Step(2);
        }
        Assert.Equal(7, ObscuredPrefs.GetInt("h"));
        Assert.Equal("You have 7 hints\nDo you\nwant to use one now?", Text("Label-HintsRequester"));
        Assert.Equal(0f, Y("Panel-HintsRequester"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PromoOnlyWhenTheYachtCostsOverOnePointTwoTimesThePromo()
    {
        OpenStartScene();
        UnityHost.Step(); // started; the store answers a frame later
        // Yacht 3.58 against a promo of 0 or 2.99: 3.58 is not over 1.2 × 2.99 = 3.588, and a zero
        // promo gives no banner either, so it stays hidden both times.
        foreach (decimal promo in new[] { 0m, 2.99m })
        {
            F("Hints").SendMessage("setProductLabels", Labels(3.58m, promo));
            Assert.False(Ad.promoBannerMM.activeSelf);
        }
        // Without the banner the promo label reads GET IT, and opening the big ad keeps the promo
        // price object hidden.
        Assert.Equal("GET IT", Ad.promoPrice.text);
        Ad.showBigAd();
        Assert.False(Ad.promoPriceGO.activeSelf);

        // At 3.59 the yacht is just over 3.588, so the banner shows and the promo label takes the
        // given promo text.
        F("Hints").SendMessage("setProductLabels", Labels(3.59m, 2.99m));
        Assert.True(Ad.promoBannerMM.activeSelf);
        Assert.Equal("2,99 €", Ad.promoPrice.text);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void StoreKitPrefixesItsProductsWithTheBundleId()
    {
        // The products are replaced after the start scene opens, and one second of running
        // rewrites them.
        OpenStartScene();
        StoreKit store = F("Hints").GetComponent<StoreKit>();
        store.products = new[] { "2hints", "com.dormeza.escape.5hints", "com.example.other.yacht", "yachtpromo" };
        UnityHost.Run(1f);
        // An entry that already starts with the bundle id stays as it is; every other one,
        // including one with a different dotted prefix, gets the bundle id put in front.
        Assert.Equal(new[] { "com.dormeza.escape.2hints", "com.dormeza.escape.5hints", "com.dormeza.escape.com.example.other.yacht", "com.dormeza.escape.yachtpromo" }, store.products);
    }

    [Fact]
    public void YachtOfferOpensClosesAndSellsTheYacht()
    {
        // Hiding the main-menu ad deactivates it; showing it again and running a second leaves it
        // at y -18.
        OpenMain();
        Ad.hideMMAd();
        Assert.False(Ad.yachtMMAd.activeSelf);
        Ad.showMMAd();
        UnityHost.Run(1f);
        Assert.Equal(-18f, Ad.yachtMMAd.transform.localPosition.y);

        // The big ad replaces the small one, blocks input and fades the news icon to alpha 0;
        // after a second a no-click layer is active.
        F("Panel-MainMenuYachtAds").SendMessage("showBigAd");
        Assert.True(Ad.yachtBigAd.activeSelf && Ad.promoPriceGO.activeSelf && !Ad.yachtMMAd.activeSelf);
        Assert.False(FingerGestures.InputOn);
        Assert.Equal(0f, F("GameNewsIcon").GetComponent<UIWidget>().alpha);
        UnityHost.Run(1f);
        Assert.True(Ad.yachtBigAdNoClick.activeSelf);
        // Closing undoes all of it once a second has run: big ad gone, small ad and input back,
        // icon at alpha 1.
        F("Panel-MainMenuYachtAds").SendMessage("closeBigAd");
        UnityHost.Run(1f);
        Assert.False(Ad.yachtBigAd.activeSelf);
        Assert.True(Ad.yachtMMAd.activeSelf && FingerGestures.InputOn);
        Assert.Equal(1f, F("GameNewsIcon").GetComponent<UIWidget>().alpha);

        // Buying from the big ad: getIt shows the waiting message at once, the promo product is
        // logged as paid within a second, and the yacht then counts as bought with the play button
        // shown.
        F("Panel-MainMenuYachtAds").SendMessage("showBigAd");
        UnityHost.Run(1f);
        StandardPurchasingModule.PayNextPurchaseForTest();
        F("Panel-MainMenuYachtAds").SendMessage("getIt");
        Assert.Equal("Contacting store, please hold on...", F("Panel-QuickMessage").GetComponent<QuickMessage>().infoText.text);
        UnityHost.Run(1f);
        Assert.Contains("Store stand-in: com.dormeza.escape.yachtpromo paid", UnityHost.Log);
        Assert.True(Ad.playButton.activeSelf && Ad.isYachtPurchased());
        Assert.Empty(UnityHost.Errors);

        // After a restart the purchase is still remembered, and showing the big ad now leads
        // within two steps to the MainAssetBundleLoader scene.
        Restart();
        OpenMain();
        Assert.True(Ad.playButton.activeSelf);
        F("Panel-MainMenuYachtAds").SendMessage("showBigAd");
        UnityHost.Step(2);
        Assert.Equal("MainAssetBundleLoader", UnityHost.LoadedScenes.Last());
    }

    [Fact]
    public void TheExampleRefusesTheMessagesOnlyAPaidPurchaseSends()
    {
        // Program.Main reads commands from standard input and writes to standard output, so both
        // are redirected; output is restored in finally even if Main throws.
        var output = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetIn(new System.IO.StringReader("press Hints purchaseSuccess com.dormeza.escape.yacht\npress Hints updateHints 5\npress Panel-MainMenuYachtAds yachtPurchased\nquit\n"));
        System.Console.SetOut(output);
        try { Program.Main(new[] { Application.persistentDataPath }); }
        finally { System.Console.SetOut(console); }
        // The refusal is expected in the output, and neither a hint count nor a yacht purchase may
        // have been stored.
        Assert.Contains("updateHints is sent only by the store after a payment: no button sends it", output.ToString());
        Assert.False(ObscuredPrefs.HasKey("h"));
        Assert.False(Ad.isYachtPurchased());
    }

    [Fact]
    public void PrisonGameOverOffersTheYachtThenShowsTheGameOverScreen()
    {
        // In the prison, prisonGameOver opens the big ad while the yacht is unbought; paying there
        // buys the full-price yacht product, not the promo, and the start scene is loaded again.
        OpenMain();
        Level("Prison");
        F("Panel-MainMenuYachtAds").SendMessage("prisonGameOver");
        UnityHost.Run(1f);
        Assert.True(Ad.yachtBigAd.activeSelf);
        StandardPurchasingModule.PayNextPurchaseForTest();
        F("Panel-MainMenuYachtAds").SendMessage("getIt");
        UnityHost.Run(1f);
        Assert.Contains("Store stand-in: com.dormeza.escape.yacht paid", UnityHost.Log);
        Assert.Equal("main", UnityHost.LoadedScenes.Last());
        Assert.True(Ad.isYachtPurchased());

        // Once the yacht is bought, the same message shows the game-over screen instead.
        Level("Prison");
        F("Panel-MainMenuYachtAds").SendMessage("prisonGameOver");
        Assert.True(F("Panel-GameOver").GetComponent<GameOver>().gameOverScreen.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }
}
