// The start scene "main" (build index 0) as the engine loads it: the objects the scripts find by name,
// each with its components and inspector fields wired. Prefabs (the UI root that gameController
// instantiates, the level buttons, the news effect) are kept under inactive holders, out of play.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Open registers Build as the builder for "main". The helpers below all return what they create,
/// so creation, parenting, placing and deactivating can be nested in one expression.
/// </summary>
public static class MainScene
{
    // The scenes by build index: StartGame loads level button i at i + 2 (Horror at i + 14), the
    // Tutorial at 1; the classic levels Level_NN sit at index NN, Level_A1.. from 13 to 20.
    public static readonly string[] BuildList = new[] { "main", "Tutorial" }
        .Concat(Enumerable.Range(2, 11).Select(i => "Level_" + i.ToString("00")))
        .Concat(Enumerable.Range(1, 8).Select(i => "Level_A" + i))
        .Concat(new[] { "Prison", "MainAssetBundleLoader" })
        .Concat(Enum.GetNames(typeof(YachtSceneNames))).ToArray();

    // Loads the start scene as the player does at launch (after UnityHost.Reset).
    public static void Open()
    {
        // The build list is handed over and "main" is mapped to Build before Open is called with
        // BuildList[0], which is "main".
        UnityHost.BuildList = BuildList;
        UnityHost.SceneBuilders["main"] = Build;
        UnityHost.Open(BuildList[0]);
    }

    static GameObject Go(string name, Transform parent = null, params Type[] components)
    {
        // The GameObject constructor adds the components in the order given; a null parent leaves
        // the object at the scene root.
        GameObject go = new GameObject(name, components);
        // With worldPositionStays false the object keeps its local values, so positions set later
        // through At are relative to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Off returns its argument, so deactivation can sit inside an assignment or a parent argument.
    /// </summary>
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    /// <summary>
    /// z defaults to 0, which puts the object on its parent's plane.
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float z = 0f) { go.transform.localPosition = new Vector3(x, y, z); return go; }
    /// <summary>
    /// Each call creates a new object carrying a UILabel and returns the label, not the object.
    /// </summary>
    static UILabel Label(string name, Transform parent, string text = "") { UILabel l = Go(name, parent, typeof(UILabel)).GetComponent<UILabel>(); l.text = text; return l; }
    /// <summary>
    /// UIPanel is added before T, and the T component is returned.
    /// </summary>
    static T Panel<T>(string name, Transform parent) where T : Component => Go(name, parent, typeof(UIPanel), typeof(T)).GetComponent<T>();

    // A persistent object: KeepMe renames it to its name at Awake (or drops it when one is kept already).
    static GameObject Kept(string name, params Type[] components)
    {
        // Append puts KeepMe after the requested components. The object carries the "-KeepMe"
        // suffix until KeepMe renames it.
        GameObject go = Go(name + "-KeepMe", null, components.Append(typeof(KeepMe)).ToArray());
        go.GetComponent<KeepMe>().renameTo = name;
        return go;
    }

    // A 3D menu button in GUI units (the GUI plane is at z = 10), with a box to tap.
    static GameObject Button(string name, Transform parent, float x, float y, string tag = "MainButton", float w = 300f, float h = 100f, float z = 10f)
    {
        // The collider is sized in GUI units with a depth of 1; the MeshRenderer is added empty.
        GameObject b = At(Go(name, parent, typeof(BoxCollider), typeof(MeshRenderer)), x, y, z);
        b.tag = tag;
        b.GetComponent<BoxCollider>().size = new Vector3(w, h, 1f);
        return b;
    }

    public static void Build()
    {
        GameObject cam = Go("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        // Puts the camera where the 768-unit GUI height fills the view at z = 10. Half the height,
        // 384, over tan 30° (about 0.577) gives about 665, so z is about -655. Math.PI / 6 is half
        // of the 60° vertical field of view that a new Camera has by default.
        cam.transform.position = new Vector3(0f, 0f, 10f - GUISettings.MyScreen.y / 2f / (float)Math.Tan(Math.PI / 6));

        // GameFunctions, CBridge and Social share one kept object. tsFacebook reads gameName and
        // iTunesID from this GameFunctions when it builds share links.
        GameFunctions functions = Kept("GameFunctions", typeof(GameFunctions), typeof(CBridge), typeof(Social)).GetComponent<GameFunctions>();
        functions.bundleIdentifier = "com.dormeza.escape";
        functions.iTunesID = "1000000001";
        functions.gameName = "mansion";
        functions.GetComponent<Social>().sharePic = new Texture2D(8, 8);

        GameObject fingerGestures = Go("FingerGestures", null, typeof(FingerGestures));

        // Hints, Purchaser and StoreKit share one object, and Hints is given the FingerGestures
        // object created just before.
        GameObject hintsGO = Kept("Hints", typeof(Hints), typeof(Purchaser), typeof(StoreKit));
        hintsGO.GetComponent<Hints>().fingerGestures = fingerGestures;
        StoreKit store = hintsGO.GetComponent<StoreKit>();
        // products and isProductConsumable are parallel arrays: the two hint packs are consumable,
        // and the two yacht entries are not.
        store.products = new[] { "2hints", "5hints", "yacht", "yachtpromo" };
        store.isProductConsumable = new[] { true, true, false, false };

        GameNews news = Go("GameNews", null, typeof(GameNews), typeof(AudioSource)).GetComponent<GameNews>();
        news.smashAudio = news.GetComponent<AudioSource>();
        news.smashAudio.clip = new AudioClip { name = "smash" };
        // Off is applied to the holder, not to the effect, so HolyEffect's own active flag stays
        // on and copies made from it start active.
        news.holyEffectPrefab = Go("HolyEffect", Off(Go("Prefabs", news.transform)).transform, typeof(s), typeof(ParticleSystem));

        Kept("GleyAdsController", typeof(GleyAdsController));
        // tsFacebook, Social and ComingSoon share the object kept as "tsFacebook"; its Social also
        // gets an 8×8 picture to share.
        Kept("tsFacebook", typeof(tsFacebook), typeof(Social), typeof(ComingSoon)).GetComponent<Social>().sharePic = new Texture2D(8, 8);

        Transform prefabs = Off(Go("Prefabs")).transform;
        // The UI root is built under the inactive Prefabs holder and handed to gameController as
        // prefab_UIRoot.
        Go("gameController", null, typeof(gameController)).GetComponent<gameController>().prefab_UIRoot = UIRootPrefab(prefabs);

        // The main menu in 3D (StartGame), seen by the camera as GUI coordinates at z = 10.
        StartGame menu = Go("StartGame", null, typeof(StartGame)).GetComponent<StartGame>();
        Transform m = menu.transform;
        menu.MainMenu = Go("MainMenu", m);
        // The main buttons step 120 units down from y = 150: Select level at 30, Tutorial at -90
        // and Exit at -210.
        Button("PlayButton", menu.MainMenu.transform, 0f, 150f);
        // The NewCorner badge sits at z = 9, one unit nearer the camera than the GUI plane, by the
        // Play button's corner.
        menu.NewCornerPrison1 = At(Go("NewCorner", menu.MainMenu.transform), 120f, 190f, 9f);
        Button("SelectLevelButton", menu.MainMenu.transform, 0f, 30f);
        Button("Tutorial", menu.MainMenu.transform, 0f, -90f);
        menu.ExitButton = Button("ExitButton", menu.MainMenu.transform, 0f, -210f);
        // MoreGames is a child of the StartGame root, not of MainMenu, so switching MainMenu off
        // leaves it in place.
        Button("MoreGames", m, 400f, -320f, "MainButton", 200f, 80f);
        menu.ThemeSelectMenu = Off(Go("ThemeSelectMenu", m));
        Transform theme = menu.ThemeSelectMenu.transform;
        Button("MensionButton", theme, -300f, 0f, "MainButton", 250f, 250f);
        // Each locked theme has an active and a locked button stacked at the same spot; the locked
        // one is Untagged instead of MainButton.
        menu.HorrorActiveButton = Button("HorrorButton", theme, 0f, 0f, "MainButton", 250f, 250f);
        menu.HorrorUnActiveButton = Button("HorrorButtonLocked", theme, 0f, 0f, "Untagged", 250f, 250f);
        menu.PrisonActiveButton = Button("PrisonButton", theme, 300f, 0f, "MainButton", 250f, 250f);
        menu.PrisonUnActiveButton = Button("PrisonButtonLocked", theme, 300f, 0f, "Untagged", 250f, 250f);
        menu.NewCornerPrison = Off(At(Go("NewCorner", theme), 400f, 100f, 9f));
        Button("Back", theme, -400f, -320f, "MainButton", 200f, 80f);
        // The level-select background is 10 units behind the GUI plane, at z = 20.
        menu.LevelSelectFon = At(Go("FonLevelSelect", m, typeof(MeshRenderer)), 0f, 0f, 20f);
        Button("Back", menu.LevelSelectFon.transform, -400f, -320f, "MainButton", 200f, 80f, -10f); // on the GUI plane
        // The loading plane sits at z = 5, in front of the GUI plane, and starts hidden.
        menu.Loadingplane = Off(At(Go("LoadingPlane", m, typeof(MeshRenderer)), 0f, 0f, 5f)).transform;
        menu.ActiveButton = Go("ActiveButton", m, typeof(MeshRenderer)).transform;
        menu.ActiveMenuButton = Go("ActiveMenuButton", m, typeof(MeshRenderer)).transform;
        // Both highlight markers start with their renderers off; the chained assignment sets both
        // to false.
        menu.ActiveButton.GetComponent<Renderer>().enabled = menu.ActiveMenuButton.GetComponent<Renderer>().enabled = false;
        // The level button prefab is a 128-unit square tagged Button, with a TextMesh child named
        // Text. The locked variant has no text and is Untagged.
        GameObject levelButton = Button("LevelButton", prefabs, 0f, 0f, "Button", 128f, 128f);
        Go("Text", levelButton.transform, typeof(TextMesh));
        menu.LevelButtonPrefab = levelButton.transform;
        menu.LockLevelButtonPrefab = Button("LockLevelButton", prefabs, 0f, 0f, "Untagged", 128f, 128f).transform;

        // The scene's menu controller: at Awake in "main" it hides FonLevelSelect.
        MenuGUIController menus = Go("MenuGUI", null, typeof(MenuGUIController)).GetComponent<MenuGUIController>();
        Transform g = menus.transform;
        // All seven menus start inactive.
        menus.mainMenu = Off(Go("Menu-Main", g));
        menus.stageMenu = Off(Go("Menu-Stage", g));
        menus.levelMansionMenu = Off(Go("Menu-Mansion", g));
        menus.levelHorrorMenu = Off(Go("Menu-Horror", g));
        menus.inGameMenu = Off(Go("Menu-InGame", g));
        menus.hintRequester = Off(Go("Menu-HintRequester", g));
        menus.IAPMenu = Off(Go("Menu-IAP", g));
    }

    // The NGUI root with its panels, as the prefab gameController instantiates ("UIRoot", kept on loads).
    static GameObject UIRootPrefab(Transform prefabs)
    {
        // The root is created under the inactive holder, so it and every panel below stay out of
        // play until they are instantiated.
        GameObject root = Go("UIRoot", prefabs, typeof(UIRoot), typeof(DontDestroy));
        Transform r = root.transform;

        // Hints and the store (hidden panels sit at y = -5000).
        GameObject purchase = At(Go("Panel-Purchase", r, typeof(UIPanel), typeof(HintsAndPurchaseHandler), typeof(FreeHint)), 0f, -5000f);
        foreach (string b in new[] { "Button-2Hints", "Button-5Hints" })
            Label("Label-Price", Go("Price", Go(b, purchase.transform).transform).transform, "GET IT");
        Go("Button-Close", purchase.transform);
        Label("Label-HintsRequester", At(Go("Panel-HintsRequester", r, typeof(UIPanel), typeof(HintsGUI)), 0f, -5000f).transform);
        At(Go("Panel-Hints", r, typeof(UIPanel), typeof(HintsGUI)), 0f, -5000f);
        Label("Label-Loading", Go("Panel-loading", r, typeof(UIPanel)).transform, "Loading...");
        At(Go("Panel-PrisonIntro", r, typeof(UIPanel), typeof(Prisonintro)), 0f, -5000f);

        // The social panel is placed 140 units left of the centre.
        SocialPanel social = At(Go("Panel-Social", r, typeof(UIPanel), typeof(SocialPanel)), -140f, 0f).GetComponent<SocialPanel>();
        social.rateBtn = Go("Button-Rate", social.transform);
        social.shareSprite = Go("Button-Share", social.transform, typeof(UISprite)).GetComponent<UISprite>();

        // Game news: the ad (hidden at y = 5000) and its icon.
        GameNewsGUI newsGUI = Panel<GameNewsGUI>("Panel-GameNews", r);
        // The ad is moved to y = 5000, out of view, while the icon stays at the panel's origin.
        newsGUI.gameNewsGO = At(Go("GameNewsAd", newsGUI.transform), 0f, 5000f);
        Transform buttons = Go("Buttons", newsGUI.gameNewsGO.transform).transform;
        Label("Label", Go("Yes-Button", buttons).transform, "Yes");
        Label("Label", Go("No-Button", buttons).transform, "No");
        Transform description = Go("Icon+Description", newsGUI.gameNewsGO.transform).transform;
        Label("Label-Title", description);
        Label("Label-Description", description);
        Go("Texture", description, typeof(UITexture));
        newsGUI.gameNewsIconGO = Go("GameNewsIcon", newsGUI.transform, typeof(UISprite));
        Go("Texture", newsGUI.gameNewsIconGO.transform, typeof(UITexture));

        // The yacht offer: the main-menu banner, the big ad and its prices.
        YachtAd yacht = Panel<YachtAd>("Panel-MainMenuYachtAds", r);
        yacht.yachtMMAd = Go("YachtAd", yacht.transform);
        yacht.playButton = Go("Button-PlayYacht", yacht.yachtMMAd.transform);
        yacht.promoBannerMM = Off(Go("PromoBanner", yacht.yachtMMAd.transform));
        yacht.yachtBigAd = Off(Go("YachtBigAd", yacht.transform));
        yacht.yachtPrice = Label("Label-Price", yacht.yachtBigAd.transform, "GET IT");
        yacht.promoPriceGO = Go("PromoPrice", yacht.yachtBigAd.transform);
        yacht.promoPrice = Label("Label-PromoPrice", yacht.promoPriceGO.transform, "GET IT");
        yacht.closeButton = Go("Button-Close", yacht.yachtBigAd.transform);
        yacht.restorePurchasesBtn = Go("Button-Restore", yacht.yachtBigAd.transform);
        yacht.yachtBigAdNoClick = Off(Go("YachtBigAdNoClick", yacht.transform));

        // The requesters: the panel gets the messages, its dialog (requesterGO) is shown while open.
        RequesterCode code = Panel<RequesterCode>("Panel-RequesterCode", r);
        // This dialog is built by hand rather than with Dialog, so it has no Sprite-BG or
        // Label-Info; its labels are Label-Header and Label-Code.
        code.requesterGO = Off(Go("RequesterCode", code.transform));
        code.headerText = Label("Label-Header", code.requesterGO.transform);
        code.codeText = Label("Label-Code", code.requesterGO.transform);
        code.codeBG = Go("Sprite-Code", code.requesterGO.transform, typeof(UISprite)).GetComponent<UISprite>();

        RequesterInfoOK info = Panel<RequesterInfoOK>("Panel-RequesterInfoOK", r);
        // Dialog fills headerText and infoText through out parameters, so one call creates the
        // dialog and sets all three fields.
        info.requesterGO = Dialog("RequesterInfoOK", info.transform, out info.headerText, out info.infoText);
        // The black backdrop is a sibling of the dialog under the panel, not inside it, and it
        // starts hidden.
        info.blackBG = Off(Go("BlackBG", info.transform, typeof(UISprite)));

        // RequesterInfo_OK, a copy of RequesterInfoOK, looks up "RequesterInfoOK/Sprite-BG": its dialog keeps that name.
        RequesterInfo_OK info2 = Panel<RequesterInfo_OK>("Panel-RequesterInfo_OK", r);
        info2.requesterGO = Dialog("RequesterInfoOK", info2.transform, out info2.headerText, out info2.infoText);
        // InfoPart is the info label's own object, so InfoPart and infoText point at the same
        // label.
        info2.InfoPart = info2.infoText.gameObject;
        info2.scollBar = Go("Scrollbar", info2.requesterGO.transform, typeof(UIScrollBar)).GetComponent<UIScrollBar>();
        info2.blackBG = Off(Go("BlackBG", info2.transform, typeof(UISprite)));

        RequesterTimer timer = Panel<RequesterTimer>("Panel-RequesterTimer", r);
        timer.requesterGO = Dialog("RequesterTimer", timer.transform, out timer.headerText, out timer.infoText);
        timer.timeLabel = Label("Label-Time", timer.requesterGO.transform, "00:00");
        timer.blackBG = Off(Go("BlackBG", timer.transform, typeof(UISprite)));

        RequesterYN yn = Panel<RequesterYN>("Panel-RequesterYN", r);
        yn.requesterGO = Dialog("RequesterYesNo", yn.transform, out yn.headerText, out yn.infoText);
        yn.blackBG = Off(Go("BlackBG", yn.transform, typeof(UISprite)));

        RequesterMenu menu = Panel<RequesterMenu>("Panel-RequesterMenu", r);
        // The discard drops the info label reference, but Dialog still creates Label-Info inside
        // the menu dialog.
        menu.requesterGO = Dialog("RequesterMenu", menu.transform, out menu.headerText, out UILabel _);
        Transform items = Go("MenuItems", menu.requesterGO.transform).transform;
        // Six entries named 0 to 5, each with a Label child.
        for (int i = 0; i < 6; i++) Label("Label", Go(i.ToString(), items).transform);

        RequesterQuitGame quit = Panel<RequesterQuitGame>("Panel-RequesterQuitGame", r);
        quit.requesterGO = Off(Go("RequesterQuitGame", quit.transform));
        // GameBundleId and gameGO are parallel arrays: there is one child Game-i per id, in the
        // same order.
        quit.GameBundleId = new[] { "com.dormeza.escape.prison", "com.dormeza.escape.yacht" };
        quit.gameGO = quit.GameBundleId.Select((id, i) => Go("Game-" + i, quit.requesterGO.transform)).ToArray();

        RequesterShare share = Panel<RequesterShare>("Panel-RequesterShare", r);
        share.requesterGO = Dialog("RequesterShare", share.transform, out share.headerText, out share.infoText);
        Transform sd = share.requesterGO.transform;
        // The six share buttons are bare objects holding only a Transform, with no collider or
        // renderer.
        share.fbBtn = Go("Button-Facebook", sd);
        share.twBtn = Go("Button-Twitter", sd);
        share.msgBtn = Go("Button-Message", sd);
        share.shareButtonLeft = Go("Button-ShareLeft", sd);
        share.shareAndroid = Go("Button-ShareAndroid", sd);
        share.shareButtonRight = Go("Button-ShareRight", sd);

        RequesterComingSoon soon = Panel<RequesterComingSoon>("Panel-RequesterComingSoon", r);
        soon.requesterGO = Off(Go("RequesterComingSoon", soon.transform));
        // Each page carries its own UIPanel beneath the dialog.
        soon.page1 = Go("Page1", soon.requesterGO.transform, typeof(UIPanel));
        soon.page2 = Go("Page2", soon.requesterGO.transform, typeof(UIPanel));

        // RequesterFan and FanComingSoon share the object named Panel-RequesterFan, which
        // tsFacebook.closeFan finds and sends closeRequester. It is built without Panel<> because
        // it needs two components.
        RequesterFan fan = Go("Panel-RequesterFan", r, typeof(UIPanel), typeof(RequesterFan), typeof(FanComingSoon)).GetComponent<RequesterFan>();
        fan.requesterGO = Off(Go("RequesterFan", fan.transform));

        QuickMessage message = At(Go("Panel-QuickMessage", r, typeof(UIPanel), typeof(QuickMessage)), 0f, -5000f).GetComponent<QuickMessage>();
        // QuickMessage gets no header field, since the discard drops it; its panel starts at y =
        // -5000.
        message.requesterGO = Dialog("QuickMessage", message.transform, out UILabel _, out message.infoText);
        message.messageSnd = new AudioClip { name = "message" };

        GameOver over = Panel<GameOver>("Panel-GameOver", r);
        over.gameOverScreen = Off(Go("GameOver", over.transform));
        // The Android and iOS id arrays are parallel, matched index for index.
        over.otherGamesAndroid_Id = new[] { "com.dormeza.escape.prison", "com.dormeza.escape.yacht" };
        over.otherGamesIOS_Id = new[] { "1000000002", "1000000003" };
        return root;
    }

    // A requester's dialog, hidden: a background sprite "Sprite-BG", a header and an info label.
    static GameObject Dialog(string name, Transform panel, out UILabel header, out UILabel info)
    {
        GameObject d = Off(Go(name, panel));
        UISprite bg = Go("Sprite-BG", d.transform, typeof(UISprite)).GetComponent<UISprite>();
        // Each dialog background has a fixed size of 500 by 300.
        bg.width = 500;
        bg.height = 300;
        header = Label("Label-Header", d.transform);
        info = Label("Label-Info", d.transform);
        return d;
    }
}
