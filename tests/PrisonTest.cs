/*
 * Plays the prison on a scene built in code. Build creates every object the prison scripts look up
 * and links the camera, menu and gadget list to one another; Open loads the result as "Prison",
 * and Start seeds PlayerPrefs first to resume a save. Helpers act as the player would: Zoom taps a
 * station's plane, Take zooms in and picks up its gadget, and Drop drags the gadget's menu copy
 * onto a target. Snap captures object positions so a reload can be compared with them.
 * Gadget_number and Used in the prefs carry the current gadget and whether it has been used.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The prison. The scene "Prison" as the scripts look it up: 17 gadget stations (a "Scale" plane to
// zoom to, the gadget, its event and what the event leaves behind), 44 switches, 5 code bars, 23 arrows and
// positions, the GUI (a child of the main camera, behind the room: in Unity its own camera draws it on top),
// and the main menu's objects the prison talks to.
public class PrisonTest : GameTest
{
    Pleyer_Menu_Prison M;
    GadgetsList_Prison G;
    /// <summary>
    /// One plane per station: Zoom taps planes[i], and Y measures heights relative to it.
    /// </summary>
    GameObject[] planes;
    GameObject pillow, duvet;
    InputField field;
    /// <summary>
    /// Pref text for Switches with 43 zeros and then a one, so only switch 43 is on; Start stores
    /// it as a string pref.
    /// </summary>
    static readonly string Power = "Switches=" + new string('0', 43) + "1";

    /// <summary>
    /// Each box has a collider so taps can hit it; size sets a uniform scale, and the tag defaults
    /// to Untagged.
    /// </summary>
    static GameObject Box(string name, Transform parent, Vector3 pos, float size, string tag = "Untagged")
    {
        GameObject go = Make(name, parent, typeof(BoxCollider));
        go.transform.localPosition = pos;
        go.transform.localScale = Vector3.one * size;
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Returns the object, so deactivation can be chained inside an assignment.
    /// </summary>
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);

    void Build()
    {
        GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(Camera_Move_Prison));
        cam.tag = "MainCamera";
        Make<FingerGestures>("!!FingerGestureObj").guiOnUILayer = true;
        Transform gui = Make("GUI", cam.transform).transform;
        gui.localPosition = V(0, 0, 400);
        gui.localScale = Vector3.one * 0.6014f; // 1024x768 GUI units fill the view
        G = Make<GadgetsList_Prison>("GadgetsList");
        M = Make<Pleyer_Menu_Prison>("!!initGUI");
        M.Cam = cam.GetComponent<Camera_Move_Prison>();
        // The links run in both directions, so each of the camera, menu and gadget list can reach
        // the others.
        M.Cam.P_Menu = G.Menu = M; M.GList = G; G.CameraMove = M.Cam;
        M.Menu_Plane = Box("Menu_Plane", gui, V(430, -330), 30).transform;
        M.PauseButton = Box("PauseButton", gui, V(-450, 340), 30);
        G.PauseButton = M.PauseButton.transform;
        M.HintButton = Box("HintButton", gui, V(-350, 340), 30);
        M.BackButton = Off(Box("BackButton", gui, V(-250, 340), 30)).transform;
        M.PauseActiveButton = Off(Make("PauseActiveButton", gui));
        M.ActiveButton = Off(Make("ActiveButton", gui));
        M.PauseObject = Make("PauseObject", gui);
        Box("RestartButton", M.PauseObject.transform, V(430, 100), 30);
        Off(M.PauseObject);
        G.CongratulationScreen = Make("Congratulations", gui); // it offers the pause menu's main-menu button
        Box("PauseToMainMenuButton", G.CongratulationScreen.transform, V(430, 100), 30);
        Off(G.CongratulationScreen);
        Transform map = Make("Map", gui).transform;
        M.Map = map.gameObject;
        Box("GoThereButton", map, V(430, 200), 30);
        // many makes c inactive children of the map named n0 to n(c − 1), for example MapGadget0
        // to MapGadget16.
        Func<string, int, GameObject[]> many = (n, c) => Enumerable.Range(0, c).Select(i => Off(Make(n + i, map))).ToArray();
        M.MapGadgets = many("MapGadget", 17); M.MapEvents = many("MapEvent", 17); M.MapPlayerPositions = many("MapPosition", 23);
        M.MapArrow = Make("MapArrow", map); M.MapCodeBar = Off(Make("MapCodeBar", map)); M.MapPassword = Off(Make("MapPassword", map));
        M.MapNeedToFind = Make<TextMesh>("MapNeedToFind", map);
        Off(M.Map);
        Box("Walls", null, V(0, 0, 40), 1).transform.localScale = V(100, 100, 1); // the room around: a tap on the GUI has the room behind it
        // Arrow i stands at x = i − 11, and its target ArrPointofChangaPosition[i] is at x = (i −
        // 12) × 0.5, so arrow 3 leads to x = −4.5.
        M.ArrOfArrows = Enumerable.Range(0, 23).Select(i => Box("Arrow" + i, null, V(i - 11, 10.5f, 24), 0.4f, "CameraChangePosition")).ToArray();
        M.ArrPointofChangaPosition = Enumerable.Range(0, 23).Select(i => V((i - 12) * 0.5f, 0)).ToArray();
        // Eight password letter slots, each with a renderer whose material shows that letter's
        // colour.
        M.PasswordTexts = Enumerable.Range(0, 8).Select(i => Make("Letter" + i, gui, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>()).ToArray();
        M.ArrMaterial = new[] { new Material(), new Material(), new Material() };
        // The input field starts inactive; tapping the monitor shows it.
        field = Off(Make("InputField", null, typeof(InputField))).GetComponent<InputField>();
        Make<InputFieldEventHolder>("InputFieldHolder").InputField = field;

        // The 17 gadget names in the order they are used: names[i] names gadget i and its menu
        // copy "Menu" + name.
        string[] names = "Magnet Key Cheese Nail Key1 Lockpick Paper WetPaper Card Plate Blade Screwdriver Spoon Wire Wire1 TitaniumKey Rope".Split();
        planes = new GameObject[17];
        G.Gadget = new GadgetType1[17];
        for (int i = 0; i < 17; i++)
        {
            // Stations lie on a grid five wide with 5 units between them; station 7 sits at x =
            // −10 + 5 × 2 = 0 and y = 7.5 − 5 × 1 = 2.5.
            Vector3 p = V(-10 + 5 * (i % 5), 7.5f - 5 * (i / 5), 24);
            planes[i] = Box("ScalePlane" + i, null, p, 1, "Scale");
            planes[i].transform.localScale = V(4, 3, 1);
            // Each gadget sits 1 left of its event; the after-event object waits 100 up and the
            // menu copy 1000 below the GUI until it is taken.
            G.Gadget[i] = new GadgetType1
            {
                Gadget_Name = "", ScaleCameraPlane = planes[i].transform,
                Gadget = Box(names[i], null, p + V(-1, i > 0 ? 100 : 0, 2), 0.5f).transform, // the next one comes down when one is used
                Event_Gadget = Box("Event" + i, null, p + V(1, 0, 2), 0.5f).transform,
                Gadget_After_Event = Box("After" + i, null, p + V(1, 100, 2.5f), 0.5f).transform,
                ShowGadet = Make("Show" + i, null, typeof(Animation)).transform,
                Menu_Gadget = Box("Menu" + names[i], gui, V(0, -1000), 30).transform
            };
        }
        // 44 switches in a row at y −11, each tagged Switch, with an Animation and its on and off
        // clips.
        G.Switches = Enumerable.Range(0, 44).Select(i => new SwitchesType1 { SwitchOnAnim = new AnimationClip(), SwitchOffAnim = new AnimationClip(),
            Switch = Box("Switch" + i, null, V(-11 + i * 0.5f, -11, 24), 0.4f, "Switch").AddComponent<Animation>().transform }).ToArray();
        // Only switches 5 and 43 have events; like the stool's moved copy, the password monitor
        // starts 100 above where it is tapped later.
        G.Switches[5].HasEvent = G.Switches[43].HasEvent = true;
        G.Switches[5].SwitchEvent = Make("Stool").transform;
        (G.Switches[5].SwitchAfterEvent = Make("StoolMoved").transform).position = V(0, 100);
        G.MonitorPasswording = Box("MonitorInsertCode", null, V(-15, 107, 24), 1);
        G.Switches[43].SwitchAfterEvent = G.MonitorPasswording.transform;
        G.Switches[43].SwitchEvent = Make("MonitorOff").transform;
        G.MonitorWithExitCode = Off(Make("MonitorWithExitCode"));
        G.CodingExitPlane = Make("CodingExitPlane").transform;
        // Five tappable code bars, each with a TextMesh digit that starts at 0.
        G.CodeBars = new Transform[5];
        G.CodeBarText = new TextMesh[5];
        for (int b = 0; b < 5; b++)
        {
            G.CodeBars[b] = Box("Bar" + b, null, V(-15, 4 - 2 * b, 24), 0.5f, "CodeBars").transform;
            (G.CodeBarText[b] = G.CodeBars[b].gameObject.AddComponent<TextMesh>()).text = "0";
        }
        // The pillow is a child of Bed and has a renderer; the blade turns that renderer off and
        // leaves a cut copy under the pillow.
        pillow = Box("Pillow", Make("Bed").transform, V(-15, -6.5f, 24), 0.5f, "Pillow");
        pillow.AddComponent<MeshRenderer>();
        duvet = Box("Duvet", null, V(-15, -8.5f, 24), 0.5f, "Duvet");
        G.ScalePlanesPilows = Box("PillowsPlane", null, V(-15, -7.5f, 22), 1, "Scale");
        G.ScalePlanesPilows.transform.localScale = V(2, 4, 0.5f);
        G.PilowPrefab = Make("PillowCut").transform;
        G.DuvetPrefab = Make("DuvetCut").transform;
        // One object carries three audio sources and a particle system, and au[0..2] are assigned
        // in component order.
        AudioSource[] au = Make("Sounds", null, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(ParticleSystem)).GetComponents<AudioSource>();
        G.TakeGadgetAudio = au[0]; G.CodeDoorAudio = au[1]; G.PillowCutAudio = au[2];
        G.TakeGadgetParticle = au[0].GetComponent<ParticleSystem>();
        (G.CodeDoorAnimation = Make<Animation>("CodeDoor")).clip = new AnimationClip();
        (G.DoorAnimation = Make<Animation>("ExitDoor")).clip = new AnimationClip();
        G.EndAngle = V(0, 90, 0);
        G.GadgetName = Off(Make("GadgetName", gui, typeof(TextMesh))).GetComponent<TextMesh>();
        G.TitaniumMenu = Off(Make("TitaniumMenu", gui));
        G.Titaniumtext = Make<TextMesh>("Titaniumtext", gui);

        // Objects from the main menu that the prison uses: ads, game functions, hints, the intro
        // parked at y −5000, the hints requester, the door-code panel and the yacht ads.
        Make<GleyAdsController>("GleyAdsController");
        Make("GameFunctions", null, typeof(GameFunctions), typeof(CBridge));
        Make<Hints>("Hints");
        Make("Panel-PrisonIntro").transform.localPosition = V(0, -5000);
        Make<UILabel>("Label-HintsRequester", Make("Panel-HintsRequester").transform);
        // The code panel gets its inactive requester, code label and background, so a code can be
        // entered at gadget 15.
        var rc = Make<RequesterCode>("Panel-RequesterCode");
        rc.requesterGO = Off(Make("Requester", rc.transform));
        rc.codeText = Make<UILabel>("Code", rc.transform);
        rc.codeBG = Make<UISprite>("BG", rc.transform);
        var ya = Make<YachtAd>("Panel-MainMenuYachtAds");
        ya.yachtBigAd = Off(Make("YachtBigAd", ya.transform));
        ya.yachtBigAdNoClick = Make("NoClick", ya.transform); ya.yachtMMAd = Make("MMAd", ya.transform);
        ya.closeButton = Make("Close", ya.transform); ya.playButton = Make("Play", ya.transform);
    }

    void Open()
    {
        // Build index 0 is main and index 1 is Prison.
        UnityHost.BuildList = new[] { "main", "Prison" };
        // Build runs as the scene opens, then OnUILayer is applied to the GUI subtree.
        UnityHost.Open("Prison", () => { Build(); OnUILayer(GameObject.Find("GUI").transform); });
        UnityHost.Step();
    }

    // A new start on a device that saved these prefs ("Key" = 1, "Key=text" a string).
    void Start(int gadget, int used, string keys = "")
    {
        // Restart and then wipe the prefs, so only the prefs set here reach the scene.
        UnityHost.Restart();
        PlayerPrefs.DeleteAll();
        // FirstTaken is set every time, as on a device that already picked up the first gadget.
        PlayerPrefs.SetInt("FirstTaken", 1); PlayerPrefs.SetInt("Gadget_number", gadget); PlayerPrefs.SetInt("Used", used);
        // Entries are separated by spaces: "CodeBarsOk" sets int 1, while "Switches=000001" sets a
        // string.
        foreach (string[] k in keys.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(k => k.Split('=')))
            if (k.Length > 1) PlayerPrefs.SetString(k[0], k[1]); else PlayerPrefs.SetInt(k[0], 1);
        Open();
    }

    /// <summary>
    /// 1.5 s gives the camera time to reach the station's plane.
    /// </summary>
    void Zoom(int i) { Tap(planes[i]); UnityHost.Run(1.5f); }
    /// <summary>
    /// Zooms in, taps the gadget, then taps Menu_Plane and waits for the zoom out, leaving the
    /// gadget in the menu.
    /// </summary>
    void Take(int i) { Zoom(i); Tap(G.Gadget[i].Gadget.gameObject); UnityHost.Step(); Tap(M.Menu_Plane.gameObject); UnityHost.Run(1.5f); }
    /// <summary>
    /// Drags from the menu copy's screen position to the target's screen position.
    /// </summary>
    void Drop(int i, GameObject on) => FingerGestures.DragAndDrop(ScreenOf(G.Gadget[i].Menu_Gadget.gameObject), ScreenOf(on));
    void TapTimes(Transform t, int n) { for (int k = 0; k < n; k++) Tap(t.gameObject); }
    /// <summary>
    /// Taps each bar from 0 the given number of times, which sets the code 57291.
    /// </summary>
    void SetBars() { for (int b = 0; b < 5; b++) TapTimes(G.CodeBars[b], new[] { 5, 7, 2, 9, 1 }[b]); }
    /// <summary>
    /// Height above the station's plane: 0 when in place, 100 when moved up out of view.
    /// </summary>
    float Y(Transform t, int station) => t.position.y - planes[station].transform.position.y;
    /// <summary>
    /// Sends tsShowHint, waits for the map and returns its need-to-find text.
    /// </summary>
    string Map() { GameObject.Find("!!initGUI").SendMessage("tsShowHint"); UnityHost.Run(0.2f); return M.MapNeedToFind.text; }
    /// <summary>
    /// Materials of the first n letter slots, for comparison with the ArrMaterial entries.
    /// </summary>
    Material[] Colours(int n) => M.PasswordTexts.Take(n).Select(t => t.GetComponent<Renderer>().material).ToArray();
    // Where the gadgets, events and switch events stand (gadget 0 aside: a new start switches its objects off).
    string Snap() => string.Join(" ", G.Gadget.Skip(1).SelectMany(g => new[] { g.Gadget, g.Event_Gadget, g.Gadget_After_Event })
        .Concat(new[] { G.Switches[5].SwitchEvent, G.Switches[5].SwitchAfterEvent, G.MonitorPasswording.transform }).Select(t => t.position))
        + string.Concat(G.CodeBarText.Select(t => t.text));

    [Fact]
    public void PrisonIsPlayedToItsEnd()
    {
        Open();
        // A first open shows the intro and marks the prison as no longer new.
        Assert.Equal(0, GameObject.Find("Panel-PrisonIntro").transform.localPosition.y);
        Assert.Equal(1, PlayerPrefs.GetInt("PrisonIsNotNew"));
        // Gadgets 0 to 14 in order: each one is taken and then used on its event, and some need an
        // extra step.
        for (int i = 0; i < 15; i++)
        {
            Take(i);
            Assert.Equal((i, 0), (PlayerPrefs.GetInt("Gadget_number"), PlayerPrefs.GetInt("Used")));
            if (i == 10)
            {
                // The blade is dropped on the pillow and the duvet first: the pillow's renderer
                // goes off with a cut copy under it, and the duvet gives way to DuvetCut.
                Drop(10, pillow); Drop(10, duvet);
                Zoom(10); // the blade's own event is used close up
                Assert.False(pillow.GetComponent<Renderer>().enabled);
                Assert.NotNull(pillow.transform.Find("PillowCut(Clone)"));
                Assert.True(GameObject.Find("Duvet") == null && GameObject.Find("DuvetCut(Clone)") != null);
            }
            Drop(i, G.Gadget[i].Event_Gadget.gameObject);
            Assert.Equal(1, PlayerPrefs.GetInt("Used"));
            if (i == 10) { Tap(M.BackButton.gameObject); UnityHost.Run(1.5f); }
            // After the lockpick, switch 5 is flipped, which moves the stool.
            if (i == 5) Tap(G.Switches[5].Switch.gameObject);
            // After the wire, the bars are set, which opens the code door and plays its sound
            // once.
            if (i == 13) SetBars();
        }
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("FirstTaken"), PlayerPrefs.GetInt("CodeBarsOk"), G.CodeDoorAudio.timesPlayed));
        Tap(G.Switches[43].Switch.gameObject);
        Tap(G.Switches[43].Switch.gameObject); // still turning: no effect
        // The saved string has switches 5 and 43 on: "000001", then 37 zeros, then "1", 44 digits
        // in all.
        string saved = PlayerPrefs.GetString("Switches"), state = Snap();
        Assert.Equal("000001" + new string('0', 37) + "1", saved);

        // Reloading from the prefs must put every object back where it stood and restore each
        // switch.
        UnityHost.Restart();
        Open();
        Assert.Equal(state, Snap());
        Assert.Equal(saved, string.Concat(G.Switches.Select(s => s.SwitchOnOF ? 1 : 0)));
        // Gadget 14 is loaded as used, so the next one to take is 15.
        Assert.True(M.FirstGadgetTaken && M.CodeBarsOpen && G.Gadget[14].GadgetUsed && M.Gadget_Number == 14);

        Tap(G.MonitorPasswording);
        Assert.True(field.gameObject.activeSelf);
        // Each prefix of escape3d typed one letter at a time colours all seven letters with
        // ArrMaterial[2], since each letter is in its right place.
        for (int k = 1; k < 8; k++) field.text = "escape3d".Substring(0, k);
        Assert.All(Colours(7), m => Assert.Same(M.ArrMaterial[2], m));
        field.text = "escape3d";
        // The full password breaks the lock: the field hides, the exit-code monitor shows and the
        // coding plane drops to y −100.
        Assert.True(M.PassworBrocken && !field.gameObject.activeSelf && G.MonitorWithExitCode.activeSelf);
        Assert.Equal((1, -100f), (PlayerPrefs.GetInt("PasswordBrocken"), G.CodingExitPlane.position.y));

        Zoom(15);
        Tap(G.Gadget[15].Gadget.gameObject);
        UnityHost.Run(0.3f);
        // Tapping gadget 15 opens the code panel and turns input off until the code is accepted.
        Assert.False(FingerGestures.InputOn);
        foreach (char c in "4829") GameObject.Find("Panel-RequesterCode").SendMessage("button" + c);
        UnityHost.Run(1.5f);
        Assert.True(FingerGestures.InputOn && G.Gadget[15].GadgetUsed);
        // The accepted code sets Gadget_number to 15.
        Assert.Equal(15, PlayerPrefs.GetInt("Gadget_number"));
        Tap(M.BackButton.gameObject);
        UnityHost.Run(1.5f);

        Take(16);
        Drop(16, G.Gadget[16].Event_Gadget.gameObject);
        // Seven seconds for the exit door and then the congratulations.
        UnityHost.Run(7);
        Assert.True(G.CongratulationScreen.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("WasInPrison"));
        // Finishing stores WasInPrison and deletes Gadget_number.
        Assert.False(PlayerPrefs.HasKey("Gadget_number"));
        Assert.Contains("PrisonComplete", UnityEngine.Analytics.Analytics.RecordedEvents);
        Tap(GameObject.Find("PauseToMainMenuButton"));
        // The main-menu button on the congratulations screen brings up the big yacht ad.
        Assert.True(GameObject.Find("Panel-MainMenuYachtAds").GetComponent<YachtAd>().yachtBigAd.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SavedPrefsAreRestored()
    {
        // Resumes at gadget 7, not yet used, with switch 5 on.
        Start(7, 0, "Switches=000001");
        // Gadget 7 waits in the menu, 5 units from Menu_Plane along z.
        Assert.True(Vector3.Distance(M.Menu_Plane.position - V(0, 0, 5), G.Gadget[7].Menu_Gadget.position) < 0.01f);
        // Gadgets 1 to 6 count as used, with the event up 100 and the after-event in place; gadget
        // 7's event is still in place and gadget 8 waits 100 up.
        for (int i = 1; i < 7; i++) Assert.Equal((100f, 0f), (Y(G.Gadget[i].Event_Gadget, i), Y(G.Gadget[i].Gadget_After_Event, i)));
        Assert.Equal((0f, 100f), (Y(G.Gadget[7].Event_Gadget, 7), Y(G.Gadget[8].Gadget, 8)));
        Assert.True(G.Switches[5].SwitchOnOF && !G.Switches[0].SwitchOnOF);
        Assert.Equal((100f, 0f), (G.Switches[5].SwitchEvent.position.y, G.Switches[5].SwitchAfterEvent.position.y));

        Start(16, 1); // the rope was used: the end, with congratulations the first time
        UnityHost.Run(1.5f);
        // The door is opening after 1.5 s, and the congratulations appear 5 s later.
        Assert.True(G.DoorAnimation.isPlaying && !G.CongratulationScreen.activeSelf);
        UnityHost.Run(5);
        Assert.True(G.CongratulationScreen.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("WasInPrison"));
        Assert.False(PlayerPrefs.HasKey("Gadget_number"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void CodeBarsWrapAndOpenTheDoorOn57291()
    {
        Open();
        // Nine taps from 0 read 9, and the tenth wraps back to 0.
        TapTimes(G.CodeBars[0], 9);
        Assert.Equal("9", G.CodeBarText[0].text);
        TapTimes(G.CodeBars[0], 1);
        Assert.Equal("0", G.CodeBarText[0].text);
        SetBars();
        Assert.True(M.CodeBarsOpen && G.CodeDoorAnimation.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("CodeBarsOk"));
        // Once the door is open, a tap still changes the digit from 1 to 2, but the door sound
        // does not play again.
        TapTimes(G.CodeBars[4], 1);
        Assert.Equal(("2", 1), (G.CodeBarText[4].text, G.CodeDoorAudio.timesPlayed));
    }

    [Fact]
    public void PasswordLettersAreColouredByPlace()
    {
        Open();
        // Switch 43 has to be on before the monitor takes the password.
        Tap(G.Switches[43].Switch.gameObject);
        Tap(G.MonitorPasswording);
        field.text = "secxpd";
        Material[] m = M.ArrMaterial;
        // Compared letter by letter with escape3d: m[2] marks the right letter in the right place
        // (c, p), m[1] a letter that is in the word but elsewhere (s, e, d), and m[0] a letter not
        // in it (x).
        Assert.Equal(new[] { m[1], m[1], m[2], m[0], m[2], m[1] }, Colours(6));
        Assert.Equal("secxpd", string.Concat(M.PasswordTexts.Select(t => t.text)));
        Tap(M.Menu_Plane.gameObject); // a tap elsewhere hides the field
        Assert.False(field.gameObject.activeSelf);
        // Hiding the field also clears the letters.
        Assert.Equal("", string.Concat(M.PasswordTexts.Select(t => t.text)));
        Tap(G.MonitorPasswording);
        field.text = "escape3d";
        Assert.True(M.PassworBrocken);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MapTellsWhatToFindAndGoesThere()
    {
        Open();
        Tap(M.ArrOfArrows[3]); // an arrow moves the camera to its position and shows the arrow left behind
        UnityHost.Run(1.5f);
        Assert.True(Vector3.Distance(M.ArrPointofChangaPosition[3], Camera.main.transform.position) < 0.1f);
        Assert.True(!M.ArrOfArrows[3].activeSelf && M.ArrOfArrows[12].activeSelf);
        // Accepting a hint opens the map with the next gadget to find, which is the magnet at a
        // fresh start.
        Tap(M.HintButton);
        GameObject.Find("Hints").SendMessage("hintsRequesterYes");
        UnityHost.Run(0.2f);
        Assert.Equal("Need to find : magnet", M.MapNeedToFind.text);
        // Each tuple holds the gadget, the used flag, extra prefs and the expected map text; at
        // gadget 14 the text moves from the switch to the password to the titanium key as the
        // prefs add progress.
        foreach (var (g, used, keys, text) in new[] { (1, 0, "", "use the key to open some door"), (13, 1, "", "Need to find :  numbers"),
            (13, 1, "CodeBarsOk", "Need to find : Wire1"), (14, 1, "", "turn on the switch"), (14, 1, Power, "crack the password"),
            (14, 1, Power + " PasswordBrocken", "Need to find : TitaniumKey") })
        {
            Start(g, used, keys);
            Assert.Equal(text, Map());
        }
        Start(13, 1);
        Map();
        // GoThereButton moves the camera to arrow 3's position for the item being sought and
        // closes the map.
        Tap(GameObject.Find("GoThereButton"));
        UnityHost.Run(0.5f);
        Assert.Equal(M.ArrPointofChangaPosition[3], Camera.main.transform.position);
        Assert.True(!M.ArrOfArrows[3].activeSelf && M.ArrOfArrows[12].activeSelf && M.arownumber == 3 && !M.Map.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void RestartButtonDeletesThePrisonPrefs()
    {
        // A mid-game save with the power on, the bars open and the password broken.
        Start(14, 1, Power + " CodeBarsOk PasswordBrocken");
        Tap(M.PauseButton);
        Tap(GameObject.Find("RestartButton"));
        UnityHost.Step();
        // Restart removes every listed prison key and shows the intro again, as on a first start.
        Assert.DoesNotContain("Switches Gadget_number CodeBarsOk PasswordBrocken FirstTaken".Split(), PlayerPrefs.HasKey);
        Assert.Equal(0, GameObject.Find("Panel-PrisonIntro").transform.localPosition.y);
        Assert.True(M.Gadget_Number == 0 && !M.CodeBarsOpen && !G.Switches[43].SwitchOnOF);
        Assert.Empty(UnityHost.Errors);
    }
}
