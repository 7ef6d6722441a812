/*
 * Drives the start scene's menus and requester panels as a player or another script would. Each
 * test boots the scene with Start, opens a panel by sending it "open" with a Hashtable of options,
 * and presses its buttons by sending their message names. Time is advanced with UnityHost.Run or
 * Step, then labels, sprite heights, visibility and the active build index are checked. Open
 * always aims the callback at the Receiver object's "done", so back.got lists the results in the
 * order they arrive, and most tests end by requiring UnityHost.Errors to be empty.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The main menu and the requesters under the start scene's UI root, on the start scene as the example loads it.
public class MenuTest : GameTest
{
    // The object a requester calls back ("Go"), or one whose own script gets a message: what it got.
    public class Calls : MonoBehaviour
    {
        /// <summary>
        /// Filled in arrival order; tests compare the whole list, so an extra or missing callback
        /// fails the assertion.
        /// </summary>
        public readonly List<string> got = new List<string>();
        /// <summary>
        /// Records value.ToString(), so a bool result reads "True" or "False" and a menu index 5
        /// reads "5".
        /// </summary>
        void done(object v) => got.Add(v.ToString());
        /// <summary>
        /// The parameterless form records the fixed word "done"; the tween-window test expects it
        /// once for show and once for hide.
        /// </summary>
        void done() => got.Add("done");
        /// <summary>
        /// Prefixes the door result, so a true result is stored as "door True".
        /// </summary>
        void codeFromPrisonDoorDone(bool v) => got.Add("door " + v);
        /// <summary>
        /// Records the requested menu index; the menu-controller test expects "showMenu -1".
        /// </summary>
        void showMenu(int v) => got.Add("showMenu " + v);
    }

    /// <summary>
    /// Replaced on every Start, so a second Start in one test gets a fresh receiver with an empty
    /// list.
    /// </summary>
    Calls back;

    /// <summary>
    /// A positive level is written to the "Level" pref before the scene opens, so the menus start
    /// with that progress; the default 0 leaves the prefs untouched. The scene runs one second
    /// before the receiver is created.
    /// </summary>
    void Start(int level = 0)
    {
        if (level > 0) PlayerPrefs.SetInt("Level", level);
        OpenStartScene();
        UnityHost.Run(1f);
        back = Make<Calls>("Receiver");
    }

    // Sends open to a requester panel with a callback to "Receiver".done and the given parameters.
    GameObject Open(string panel, params object[] keysAndValues)
    {
        // The callback target and method go in first, and the caller's pairs are applied after, so
        // a pair can replace Go or Func. For example, Open(p, "Header", "Note", "Height", 400)
        // adds h["Header"] = "Note" and h["Height"] = 400.
        var h = new Hashtable { { "Go", back.gameObject }, { "Func", "done" } };
        // Keys and values alternate, so the argument count must be even: i steps by two and reads
        // i + 1.
        for (int i = 0; i < keysAndValues.Length; i += 2) h[keysAndValues[i]] = keysAndValues[i + 1];
        // GameObject.Find only returns active objects, so the panel must be active. It is returned
        // so tests can send further button messages to it.
        GameObject p = GameObject.Find(panel);
        p.SendMessage("open", h);
        return p;
    }

    /// <summary>
    /// Relies on GameObject.Find returning null for inactive or missing objects, so "not shown"
    /// covers both hidden and destroyed; a path with a slash matches by hierarchy.
    /// </summary>
    static bool Shown(string path) => GameObject.Find(path) != null;
    /// <summary>
    /// Throws when the path is not found or lacks the component, so a missing label fails the test
    /// instead of reading as empty.
    /// </summary>
    static string Text(string path) => GameObject.Find(path).GetComponent<UILabel>().text;
    static int Height(string path) => GameObject.Find(path).GetComponent<UISprite>().height;

    // The grid's buttons: the number an open one carries, x for a locked one.
    static string Grid(int n) => string.Concat(Enumerable.Range(1, n).Select(i => GameObject.Find("Level" + i))
        .Select(b => b.CompareTag("Button") ? b.transform.Find("Text").GetComponent<TextMesh>().text : "x"));

    /// <summary>
    /// Asserts that the bool Tap on the found object returned true, then steps the host once so the
    /// tap's effect is in place for the next check.
    /// </summary>
    static void Tap(string name) { Assert.True(Tap(GameObject.Find(name))); UnityHost.Step(); }

    [Fact]
    public void MainMenuOnAFreshDeviceOpensLevelOneAndPlayStartsTheTutorial()
    {
        // No level pref is set, so the theme menu shows the locked variants of the horror and
        // prison buttons instead of the open ones.
        Start();
        Tap("SelectLevelButton");
        Assert.True(Shown("HorrorButtonLocked") && Shown("PrisonButtonLocked") && !Shown("HorrorButton") && !Shown("PrisonButton"));
        Tap("MensionButton");
        // Grid(12) yields one character per button: "1" for the open first level, then "x" for
        // each of the eleven locked ones.
        Assert.Equal("1xxxxxxxxxxx", Grid(12));
        Tap("Level1");
        // Level one of the mansion loads as build index 2.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // One more step lets the level run its first frame before the hint panel's position is
        // read.
        UnityHost.Step();
        Assert.Equal(0f, GameObject.Find("Panel-Hints").transform.localPosition.y); // the hint helper shows in the level

        // Back on the start scene, the Play button loads build index 1.
        MainScene.Open();
        UnityHost.Run(1f);
        Tap("PlayButton");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ProgressOpensHorrorThePrisonPrefOpensPrisonAndHorrorLevelsLoadFrom14()
    {
        // The Prison pref opens the prison button, and Start(15) stores level 15, which opens the
        // horror theme and shows the NewCorner object.
        PlayerPrefs.SetInt("Prison", 1);
        Start(15);
        Tap("SelectLevelButton");
        Assert.True(Shown("HorrorButton") && Shown("PrisonButton") && Shown("ThemeSelectMenu/NewCorner"));
        Tap("HorrorButton");
        // At level 15 the horror grid has its first two levels open: "12" followed by five x's.
        Assert.Equal("12xxxxx", Grid(7));
        Tap("Level2");
        // Horror level 2 loads build index 15, so horror level n maps to index 13 + n and level 1
        // maps to 14.
        Assert.Equal(15, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MenuControllerShowsOneMenuAndClickedActsByIt()
    {
        Start(5);
        MenuGUIController menus = GameObject.Find("MenuGUI").GetComponent<MenuGUIController>();
        // A Calls on the in-game menu records the showMenu message that the controller sends it.
        menus.inGameMenu.AddComponent<Calls>();
        // Switching to the stage menu hides the main one, so only one of them is shown.
        menus.SendMessage("mmLevelSelect");
        Assert.True(Shown("MenuGUI/Menu-Stage") && !Shown("MenuGUI/Menu-Main"));
        menus.SendMessage("showInGameMenu");
        Assert.Equal(new[] { "showMenu -1" }, menus.inGameMenu.GetComponent<Calls>().got);
        // clicked(0) while the in-game menu is active closes it and sets activeMenu to "None".
        menus.clicked(0);
        Assert.True(!Shown("MenuGUI/Menu-InGame") && menus.activeMenu == "None");
        menus.hintRequester.AddComponent<Calls>();
        menus.SendMessage("showHintRequester"); // the menus are hidden: it shows its requester again
        UnityHost.Run(0.6f);
        Assert.Equal(new[] { "showMenu -1" }, menus.hintRequester.GetComponent<Calls>().got);
        menus.SendMessage("showMainMenu");
        // clicked(0) on the main menu loads the stored level: Start(5) wrote 5 to "Level", and
        // build index 5 becomes active.
        menus.clicked(0);
        UnityHost.Step();
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);

        // The Level pref is still 5, and a new controller must be looked up because the old
        // reference belongs to the previous scene load.
        Start();
        menus = GameObject.Find("MenuGUI").GetComponent<MenuGUIController>();
        menus.SendMessage("stageMansion");
        menus.clicked(2); // the third button
        UnityHost.Step();
        // clicked(2) on the mansion stage loads build index 4, which fits level one at index 2: 2
        // + 2 = 4.
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PrisonDoorCodePanelTakesOnly4829AndCallsBackTheDoor()
    {
        Start();
        // Loads Prison with a finger-gesture object and a !!initGUI receiver made at build time;
        // the door-code panel switches the first off and reports to the second.
        UnityHost.Open("Prison", () => { Make("!!FingerGestureObj", null, typeof(FingerGestures)); Make<Calls>("!!initGUI"); });
        GameObject fingers = GameObject.Find("!!FingerGestureObj"), panel = GameObject.Find("Panel-RequesterCode");
        GameObject.Find("GameFunctions").SendMessage("openPrisonDoorCodePanel");
        // While the code panel is open, the finger-gesture object is inactive.
        Assert.True(!fingers.activeSelf && Shown("RequesterCode"));
        // ClearPressed drops the leading 4, so the entry is 1234 and the label reads WRONG.
        foreach (string b in new[] { "4", "ClearPressed", "1", "2", "3", "4" }) panel.SendMessage("button" + b);
        Assert.Equal("WRONG", Text("RequesterCode/Label-Code"));
        // A little over one second later the label is empty again, ready for a new try.
        UnityHost.Run(1.1f);
        Assert.Equal("", Text("RequesterCode/Label-Code"));
        foreach (char d in "4829") panel.SendMessage("button" + d);
        Assert.Equal("CORRECT", Text("RequesterCode/Label-Code"));
        // After CORRECT and 1.4 s, the door gets true, input comes back, the panel hides and
        // Gadget_number becomes 15.
        UnityHost.Run(1.4f);
        Assert.Equal(new[] { "door True" }, GameObject.Find("!!initGUI").GetComponent<Calls>().got);
        Assert.True(fingers.activeSelf && !Shown("RequesterCode"));
        Assert.Equal(15, PlayerPrefs.GetInt("Gadget_number"));

        GameObject.Find("GameFunctions").SendMessage("openPrisonDoorCodePanel");
        // Closing without a code reports false, which is added after the earlier true, and also
        // brings the input back.
        panel.SendMessage("buttonClosePressed");
        UnityHost.Run(0.4f);
        Assert.Equal(new[] { "door True", "door False" }, GameObject.Find("!!initGUI").GetComponent<Calls>().got);
        Assert.True(fingers.activeSelf && !Shown("RequesterCode"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void InfoDialogsShowWhatTheyAreGivenAndOKCallsBackAndCloses()
    {
        Start();
        // Both info panels are read through the same RequesterInfoOK child path, so each panel
        // must name its dialog child that way.
        foreach (string panel in new[] { "Panel-RequesterInfoOK", "Panel-RequesterInfo_OK" })
        {
            // BG true shows the BlackBG backdrop; of the sizes, only Height 400 is checked, on the
            // background sprite.
            Open(panel, "Header", "Note", "Info", "Find the key", "BG", true, "Width", 600, "Height", 400);
            UnityHost.Run(0.6f);
            Assert.Equal(("Note", "Find the key", 400), (Text("RequesterInfoOK/Label-Header"), Text("RequesterInfoOK/Label-Info"), Height("RequesterInfoOK/Sprite-BG")));
            Assert.True(Shown(panel + "/BlackBG"));
            GameObject.Find(panel).SendMessage("buttonOKPressed");
            UnityHost.Run(0.4f);
            // OK hides both the dialog and its backdrop within 0.4 s.
            Assert.True(!Shown(panel + "/RequesterInfoOK") && !Shown(panel + "/BlackBG"));
        }
        // Each OK calls done with true, one entry per panel.
        Assert.Equal(new[] { "True", "True" }, back.got);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void YesNoDialogCallsBackYesOrNoAndCloses()
    {
        Start();
        // Only Header and Height are passed; the callback target and method come from Open.
        GameObject yn = Open("Panel-RequesterYN", "Header", "Sure?", "Height", 250);
        Assert.Equal(("Sure?", 250), (Text("RequesterYesNo/Label-Header"), Height("RequesterYesNo/Sprite-BG")));
        yn.SendMessage("buttonYesPressed");
        UnityHost.Run(0.4f);
        Assert.False(Shown("RequesterYesNo"));
        // Open returns the panel, so the No press follows directly on a second opening with no
        // options.
        Open("Panel-RequesterYN").SendMessage("buttonNoPressed");
        UnityHost.Run(0.4f);
        Assert.False(Shown("RequesterYesNo"));
        // Yes reports true and No reports false, in the order pressed.
        Assert.Equal(new[] { "True", "False" }, back.got);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MenuDialogListsItsItemsAndCallsBackTheChosenIndex()
    {
        Start();
        // Menu is a comma-separated list. Item i fills MenuItems/i/Label and unused slots stay
        // hidden, so scanning slots 0 to 5 and keeping the shown ones gives the three names in
        // order.
        GameObject menu = Open("Panel-RequesterMenu", "Header", "Pause", "Menu", "Resume,Restart,Quit");
        Assert.Equal("Pause", Text("RequesterMenu/Label-Header"));
        Assert.Equal("Resume Restart Quit", string.Join(" ", Enumerable.Range(0, 6).Where(i => Shown("RequesterMenu/MenuItems/" + i)).Select(i => Text("RequesterMenu/MenuItems/" + i + "/Label"))));
        // The background grows by 60 per item past two: with three items it is 200 + 60 × (3 − 2)
        // = 260, and six items give 440.
        Assert.Equal(260, Height("RequesterMenu/Sprite-BG"));
        // The dialog closes at once and reports index 1 as "1"; indices count from 0, so 1 is
        // Restart.
        menu.SendMessage("menu1Pressed");
        Assert.False(Shown("RequesterMenu"));
        Assert.Equal(new[] { "1" }, back.got);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MenuDialogHeightGrowsPast2ItemsExitCallsBackMinusOneAndTweenClosesLater()
    {
        Start();
        Open("Panel-RequesterMenu", "Menu", "a,b");
        Assert.Equal(200, Height("RequesterMenu/Sprite-BG"));
        // Exit closes without a choice and reports −1.
        GameObject.Find("Panel-RequesterMenu").SendMessage("exitButtonPressed");
        Assert.False(Shown("RequesterMenu"));
        // With CloseType "Tween" the dialog stays shown after a choice until its close finishes
        // within 0.4 s; without it, the dialog hides at once.
        GameObject menu = Open("Panel-RequesterMenu", "Menu", "a,b,c,d,e,f", "CloseType", "Tween");
        Assert.Equal(440, Height("RequesterMenu/Sprite-BG"));
        menu.SendMessage("menu5Pressed");
        Assert.True(Shown("RequesterMenu"));
        UnityHost.Run(0.4f);
        Assert.False(Shown("RequesterMenu"));
        Assert.Equal(new[] { "-1", "5" }, back.got);
    }

    [Fact]
    public void TimerDialogCountsDownAndCallsBackTrueAtZero()
    {
        Start();
        // Time is given in seconds, here 75.
        Open("Panel-RequesterTimer", "Header", "Hurry", "Time", 75);
        UnityHost.Run(0.5f);
        // After 0.5 s, 74.5 s remain and the label reads 01:14, so the seconds are cut down rather
        // than rounded.
        Assert.Equal(("Hurry", "01:14"), (Text("RequesterTimer/Label-Header"), Text("RequesterTimer/Label-Time")));
        // At 74.9 s nothing has been reported; the next 0.6 s passes 75, so done gets true and the
        // dialog hides.
        UnityHost.Run(74.4f);
        Assert.Empty(back.got);
        UnityHost.Run(0.6f);
        Assert.Equal(new[] { "True" }, back.got);
        Assert.False(Shown("Panel-RequesterTimer/RequesterTimer"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TimerLabelUnderAMinuteAndPastTenMinutes()
    {
        Start();
        // A float time also works: 9.5 s, less one step, shows 00:09.
        Open("Panel-RequesterTimer", "Time", 9.5f);
        UnityHost.Step();
        Assert.Equal("00:09", Text("RequesterTimer/Label-Time"));
        // 605 s, less one step, is just under 605, so the label reads 10 minutes and 4 whole
        // seconds; minutes above 9 keep two digits.
        Open("Panel-RequesterTimer", "Time", 605);
        UnityHost.Step();
        Assert.Equal("10:04", Text("RequesterTimer/Label-Time"));
    }

    [Fact]
    public void EscapeOpensTheQuitDialogNoClosesItAGameOpensItsPageYesQuits()
    {
        Start();
        // Escape on the start scene opens the quit requester.
        UnityHost.PressKey(KeyCode.Escape);
        Assert.True(Shown("RequesterQuitGame"));
        GameObject quit = GameObject.Find("Panel-RequesterQuitGame");
        quit.SendMessage("buttonNoPressed");
        UnityHost.Run(0.4f);
        Assert.True(!Shown("RequesterQuitGame") && !UnityHost.QuitRequested);
        UnityHost.PressKey(KeyCode.Escape);
        // game_1 opens another game's store page, which is read back as the last opened URL.
        quit.SendMessage("game_1");
        Assert.Equal("market://details?id=com.dormeza.escape.yacht", UnityHost.OpenedUrls.Last());
        // Yes asks the application to quit, which shows up as QuitRequested.
        quit.SendMessage("buttonYesPressed");
        Assert.True(UnityHost.QuitRequested);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ShareDialogShowsTheNativeShareButtonAndItsButtonsReachTsFacebook()
    {
        Start();
        GameObject share = Open("Panel-RequesterShare", "Header", "Share", "Info", "Tell a friend");
        Assert.Equal(("Share", "Tell a friend"), (Text("RequesterShare/Label-Header"), Text("RequesterShare/Label-Info")));
        // Only the native share button is shown, yet fbButton still responds when sent as a
        // message.
        Assert.True(Shown("RequesterShare/Button-ShareAndroid") && !Shown("RequesterShare/Button-Facebook"));
        share.SendMessage("shareButton");
        // shareButton passes the share to the native share, which is recorded as LastShare.
        Assert.NotNull(SunShineNativeShare.LastShare);
        share.SendMessage("fbButton");
        // fbButton closes the dialog and opens a Facebook sharer page.
        Assert.False(Shown("RequesterShare"));
        Assert.StartsWith("https://www.facebook.com/sharer/", UnityHost.OpenedUrls.Last());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ComingSoonClosedUnsentOpensTheFanRequesterAndSentItDoesNot()
    {
        Start();
        GameObject soon = GameObject.Find("Panel-RequesterComingSoon");
        // Closing page one without sending anything leads on to the fan requester.
        soon.SendMessage("open");
        soon.SendMessage("closeRequester");
        UnityHost.Run(0.4f);
        Assert.True(!Shown("RequesterComingSoon") && Shown("Panel-RequesterFan/RequesterFan"));
        GameObject.Find("Panel-RequesterFan").SendMessage("closeFan");
        UnityHost.Run(0.4f);
        Assert.False(Shown("Panel-RequesterFan/RequesterFan"));

        soon.SendMessage("open");
        // OK moves from page one to page two: after 1.1 s, page one is hidden and page two is
        // fully opaque.
        soon.SendMessage("buttonOKPressed");
        UnityHost.Run(1.1f);
        Assert.True(!Shown("RequesterComingSoon/Page1") && GameObject.Find("RequesterComingSoon/Page2").GetComponent<UIPanel>().alpha == 1f);
        // Once something has been sent, closing leaves the fan requester hidden.
        soon.SendMessage("sendButtonPressed", "me@example.com");
        UnityHost.Run(0.4f);
        Assert.True(!Shown("RequesterComingSoon") && !Shown("Panel-RequesterFan/RequesterFan"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void QuickMessageHidesItselfAfterItsDurationAndCallsBack()
    {
        Start();
        Open("Panel-QuickMessage", "Info", "Saved");
        // At 2.3 s the message is still up and nothing has been reported; by 3.1 s it has hidden,
        // parked its panel at y −5000 and reported true.
        UnityHost.Run(2.3f);
        Assert.True(Shown("QuickMessage") && Text("QuickMessage/Label-Info") == "Saved");
        Assert.Empty(back.got);
        UnityHost.Run(0.8f);
        Assert.False(Shown("QuickMessage"));
        Assert.Equal(new Vector3(0f, -5000f, 0f), GameObject.Find("Panel-QuickMessage").transform.localPosition);
        Assert.Equal(new[] { "True" }, back.got);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void QuickMessageSlidesInFromItsPlacementAndOKHidesItEarly()
    {
        Start();
        Transform t = GameObject.Find("Panel-QuickMessage").transform;
        // Each tuple holds the placement, start x, start y and end y. Right starts at x −1500,
        // Left at +1500, Top moves from y 684 to 214 and Bottom from −684 to −214, and every one
        // ends at x 0 within 0.6 s.
        var placements = new[] { ("Right", -1500f, 0f, 0f), ("Left", 1500f, 0f, 0f), ("Top", 0f, 684f, 214f), ("Bottom", 0f, -684f, -214f) };
        foreach (var (placement, x, startY, endY) in placements)
        {
            Open("Panel-QuickMessage", "Info", "Hi", "Placement", placement);
            Assert.Equal(new Vector3(x, startY, 0f), t.localPosition);
            UnityHost.Run(0.6f);
            Assert.Equal(new Vector3(0f, endY, 0f), t.localPosition);
            // OK hides the message before its time runs out; each of the four runs reports once,
            // which gives the count of 4.
            t.SendMessage("buttonOKPressed");
            Assert.False(Shown("QuickMessage"));
        }
        Assert.Equal(4, back.got.Count);
    }

    [Fact]
    public void TweenWindowScalesInSwitchingTheListedObjectsOffAndHideRestoresThem()
    {
        tweeenWindow w = null;
        GameObject on = null, off = null;
        UnityHost.Build(() =>
        {
            w = Make("Window", null, typeof(tweeenWindow), typeof(Calls)).GetComponent<tweeenWindow>();
            w.tweenGO = Make("Dialog", w.transform);
            w.tweenGO.SetActive(false);
            on = Make("HintButton");
            off = Make("Arrow");
            // Arrow starts inactive, so the check after hide shows that each listed object returns
            // to its own earlier state and is not simply switched on.
            off.SetActive(false);
            w.disableGO = new[] { on, off };
            // Show and hide both call done on the window's own Calls, which gives two "done"
            // entries.
            w.onShowFunc = w.onHideFunc = "done";
        });
        UnityHost.Step();
        w.SendMessage("show");
        // Show turns the dialog on and the listed objects off at once.
        Assert.True(w.tweenGO.activeSelf && !on.activeSelf);
        UnityHost.Run(0.6f);
        // After 0.6 s the dialog has scaled up to full size.
        Assert.Equal(Vector3.one, w.tweenGO.transform.localScale);
        w.SendMessage("hide");
        UnityHost.Run(0.4f);
        // Hide turns the dialog off and HintButton back on, while Arrow stays off as it was
        // before.
        Assert.True(!w.tweenGO.activeSelf && on.activeSelf && !off.activeSelf);
        Assert.Equal(new[] { "done", "done" }, w.GetComponent<Calls>().got);
        Assert.Empty(UnityHost.Errors);
    }
}
