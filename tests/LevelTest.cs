/*
 * Builds a small playable level from scratch inside the scene-open callback and plays it with
 * taps, drags and elapsed time. The build wires the menu, gadget list and camera components to
 * each other and to made objects by field name. The fields hold whichever classic or tutorial
 * component was made, and the gadget array gets the matching element type, so one builder serves
 * both. Positions are read back to tell where objects went: y 1 or -1 means in play, y 99 or 101
 * means put away. Tests run fixed sequences and let time pass wherever an animation or a delayed
 * load has to finish.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

// A classic level (Pleyer_Menu, GadgetsList, Camera_Move) and the tutorial (PMenuTutorial,
// GadgetsListTutorial, Camera_MoveTutorial), played with taps and drags on a scene built as below.
public class LevelTest : GameTest
{
    /// <summary>
    /// Typed as Component and Array so they can hold either the classic or the tutorial types; M
    /// casts menu to Pleyer_Menu.
    /// </summary>
    Component menu, list, cam;
    Array gadgets;
    Pleyer_Menu M => (Pleyer_Menu)menu;
    /// <summary>
    /// Reads the named field of gadget i with Get, since the element type differs between the two
    /// variants.
    /// </summary>
    Transform P(int i, string part) => Get<Transform>(gadgets.GetValue(i), part);
    static GameObject F(string name) => GameObject.Find(name);

    /// <summary>
    /// Makes an object at a local position with a tag; a positive box scales it uniformly and adds
    /// a BoxCollider, while zero leaves it without one.
    /// </summary>
    static Transform Obj(string name, Transform parent, float x, float y, float z, float box = 0, string tag = "Untagged", params Type[] types)
    {
        Transform t = Make(name, parent, types).transform;
        t.localPosition = new Vector3(x, y, z);
        t.gameObject.tag = tag;
        if (box > 0) { t.localScale = Vector3.one * box; t.gameObject.AddComponent<BoxCollider>(); }
        return t;
    }
    /// <summary>
    /// Makes an object and deactivates it at once.
    /// </summary>
    static GameObject Off(string name, Transform parent) { GameObject g = Make(name, parent); g.SetActive(false); return g; }

    // The camera looks along +z; its GUI hangs 100 ahead, one unit a pixel. Planes "Plane{k}" (tag Scale)
    // stand at x = 5k-5: gadget i lies behind plane i (lowered 100 until it is brought), its event
    // object behind plane i+1, where the next gadget comes down. The three code wheels lie below.
    void Level(string scene, params string[] names)
    {
        // The next scenes asserted later follow this order: the tutorial leads to Level_01, and
        // Level_01 to Level_04.
        UnityHost.BuildList = new[] { "main", "Tutorial", "Level_01", "Level_04", "Level_07", "Level_A5" };
        // Everything is built inside the open callback, so it is in place before the one step that
        // runs the scene's start-up; the UI and the code plane are then put on the UI layer.
        UnityHost.Open(scene, () => { Build(scene == "Tutorial", names); OnUILayer(F("UI").transform, F("CodePlane").transform); });
        UnityHost.Step();
    }

    /// <summary>
    /// Creates every object the level components need and assigns it to their fields by name. tut
    /// picks the tutorial component types, the code number and the code plane's height, and it ends
    /// the build before the classic-only parts.
    /// </summary>
    void Build(bool tut, string[] names)
    {
        GameObject camGo = Make("Main Camera", null, typeof(Camera), tut ? typeof(Camera_MoveTutorial) : typeof(Camera_Move));
        camGo.tag = "MainCamera";
        // The first MonoBehaviour on the camera object is the move component added above; the same
        // indexing picks the menu and the list.
        cam = camGo.GetComponents<MonoBehaviour>()[0];
        Transform ui = Obj("UI", camGo.transform, 0, 0, 100);
        ui.localScale = Vector3.one * 0.15035f; // 200 tan 30° / 768
        Make<FingerGestures>("_FingerGestureObj").guiOnUILayer = true;
        Make("GameFunctions", null, typeof(GameFunctions), typeof(CBridge));
        Make<GleyAdsController>("GleyAdsController");
        var panel = Make<RequesterCode>("Panel-RequesterCode");
        panel.requesterGO = Off("Requester", panel.transform);
        panel.codeText = Make<UILabel>("Label-Code", panel.transform);
        panel.codeBG = Make<UISprite>("Sprite-Code", panel.transform);
        menu = Make("_GUI", null, tut ? typeof(PMenuTutorial) : typeof(Pleyer_Menu)).GetComponents<MonoBehaviour>()[0];
        list = Make("Gadgets", null, tut ? typeof(GadgetsListTutorial) : typeof(GadgetsList)).GetComponents<MonoBehaviour>()[0];
        // Links run both ways: the camera knows the menu, the menu knows the camera and the list,
        // and the list knows the menu.
        Set(cam, "P_Menu", menu); Set(menu, "Cam", cam); Set(menu, "GList", list); Set(list, "Menu", menu);
        Set(menu, "Menu_Plane", Obj("Menu_Plane", ui, 0, -330, 0));
        // The pause and back buttons sit in the left corners, top and bottom, with 50-unit
        // colliders; the back button starts hidden.
        Transform pause = Obj("PauseButton", ui, -450, 330, 0, 50);
        Set(menu, "PauseButton", pause.gameObject); Set(list, "PauseButton", pause);
        Transform back = Obj("BackButton", ui, -450, -330, 0, 50);
        back.gameObject.SetActive(false);
        Set(menu, "BackButton", back);
        GameObject po = Obj("PauseObject", ui, 0, 0, 0).gameObject;
        string[] buttons = { "ResumeButton", "PauseToMainMenuButton", "SoundOffButton", "RestartButton" };
        // Four pause buttons are stacked 60 units apart, from y 300 down to 120 and tagged
        // PauseButtons, under the pause object, which is then hidden.
        for (int b = 0; b < 4; b++) Obj(buttons[b], po.transform, -250, 300 - 60 * b, 0, 50, "PauseButtons");
        var sound = Make<TextMesh>("SoundText", po.transform); sound.text = "sound:on";
        po.SetActive(false);
        Set(menu, "PauseObject", po); Set(menu, "SoundText", sound);
        Set(menu, "PauseActiveButton", Off("PauseActiveButton", ui)); Set(menu, "ActiveButton", Off("ActiveButton", ui));
        Set(list, "GadgetName", Off("GadgetName", ui).AddComponent<TextMesh>());
        Set(list, "LoadingText", Off("LoadingText", ui).transform);
        foreach (string a in new[] { "TakeGadgetAudio", "CodeClickAudio", "DoorAudio" }) Set(list, a, Make<AudioSource>(a));
        Set(list, "DoorAnimation", Make<Animation>("Door"));
        // The classic code plane starts in view at -2.5; the tutorial one starts away at 997.5 and
        // is expected to come down when its Code object is tapped. A solved code sends either one
        // to 997.5.
        Transform codePlane = Obj("CodePlane", null, 0, tut ? 997.5f : -2.5f, 20);
        // Wheel digits 5, 2, 1 solve the classic code and 2, 1, 0 solve the tutorial's.
        Set(list, "CodePlane", codePlane); Set(list, "CodeNumber", tut ? "210" : "521");
        // Three wheels at x -1, 0 and 1 on the code plane, tagged Code, each starting at 0.
        Set(list, "CodeText", Enumerable.Range(1, 3).Select(k => Obj("CodeText" + k, codePlane, k - 2, 0, 0, 1, "Code", typeof(TextMesh)).GetComponent<TextMesh>()).ToArray());
        foreach (TextMesh t in Get<TextMesh[]>(list, "CodeText")) t.text = "0";
        // One more plane than gadgets, at x = 5k - 5: with two gadgets, planes at -5, 0 and 5.
        // Each gets a thin 4 by 3 box collider set half a unit towards the camera.
        Transform[] planes = Enumerable.Range(0, names.Length + 1).Select(k => Obj("Plane" + k, null, 5 * k - 5, 0, 15, 0, "Scale")).ToArray();
        foreach (Transform p in planes) { var b = p.gameObject.AddComponent<BoxCollider>(); b.size = new Vector3(4, 3, 0.01f); b.center = new Vector3(0, 0, -0.5f); }
        Type gt = tut ? typeof(GadgetTypeTutorial) : typeof(GadgetType);
        gadgets = Array.CreateInstance(gt, names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            string n = names[i];
            object g = Activator.CreateInstance(gt);
            Set(g, "Gadget_Name", "");
            // The zoom plane is plane i+1 in a classic level, where the gadget's event object
            // lies, and plane i in the tutorial, whose extra last plane becomes the exit.
            Set(g, "ScaleCameraPlane", planes[tut ? i : i + 1]);
            // Gadget 0 starts in play at y 1 and the rest wait at 101; a gadget named Code is
            // tagged Code.
            Set(g, "Gadget", Obj(n, null, 5 * i - 5, i == 0 ? 1 : 101, 18, 1, n == "Code" ? "Code" : "Untagged"));
            // The shown copy of every gadget sits at the same point, 5 units ahead of the camera.
            Set(g, "ShowGadet", Obj(n + "Show", null, 2.5f, 1.5f, 5, 1, "Untagged", typeof(Animation)));
            // The icon starts out of view at y 2000 on the GUI.
            Set(g, "Menu_Gadget", Obj(n + "Icon", ui, 0, 2000, 0, 60));
            // The event object starts in play at y -1 and its after-event object away at 99; using
            // the gadget is expected to swap them.
            Set(g, "Event_Gadget", Obj(n + "Event", null, 5 * i, -1, 18, 1));
            Set(g, "Gadget_After_Event", Obj(n + "Opened", null, 5 * i, 99, 18));
            gadgets.SetValue(g, i);
        }
        Set(list, "Gadget", gadgets);
        if (tut)
        {
            Set(menu, "TutorialText", Make<TextMesh>("TutorialText", ui));
            Set(menu, "TutorialArrow", Make("TutorialArrow", null, typeof(Animation)).transform);
            // The tutorial menu takes the first gadget as the access card and its event object as
            // the card reader.
            Set(menu, "AccessCardObj", P(0, "Gadget")); Set(menu, "CardReaderObj", P(0, "Event_Gadget"));
            Set(menu, "CardReader", Make("CardReader", null, typeof(Animation)).transform);
            Set(list, "KeyCard_Reader_green", Make("ReaderGreen").transform);
            // The last plane, which has no gadget of its own, is the tutorial's exit plane.
            Set(list, "ExitScalePlane", planes[names.Length]);
            return;
        }
        // Classic-only parts follow: the titanium lock, the particle, the hint button and arrow,
        // and one switch.
        Set(list, "FirstGadgetPlane", planes[0]); Set(list, "CameraMove", cam);
        GameObject titan = Off("TitaniumMenu", ui); // the titanium lock: digits, and the level choice
        Set(list, "TitaniumMenu", titan); Set(list, "TitaniumLoad", Off("TitaniumLoad", ui)); Set(list, "TitaniumActive", Off("TitaniumActive", ui));
        // The titanium code is 7245; digits 0 to 9 sit 60 units apart from x -300, tagged Numbers,
        // beside a Level5 choice button.
        Set(list, "Titaniumtext", Make<TextMesh>("Titaniumtext", titan.transform)); Set(list, "TitaniumCode", new[] { "7245" });
        for (int d = 0; d < 10; d++) Obj(d.ToString(), titan.transform, 60 * d - 300, 0, 0, 50, "Numbers");
        Obj("Level5", titan.transform, 300, -200, 0, 50);
        Set(list, "TakeGadgetParticle", Make<ParticleSystem>("Sparks"));
        Set(menu, "HintButton", Obj("HintButton", ui, 450, 330, 0, 50).gameObject);
        Set(menu, "HintArrow", Off("HintArrow", ui)); Set(menu, "HA", Make("HA", ui));
        // One switch at x -4 with an event: its lamp starts in play at y -1 and its lit lamp away
        // at 99.
        Set(list, "Switches", new[] { new SwitchesType { Switch = Obj("Switch", null, -4, -1, 18, 1, "Switch", typeof(Animation)),
            SwitchOnAnim = new AnimationClip(), SwitchOffAnim = new AnimationClip(), HasEvent = true,
            SwitchEvent = Obj("Lamp", null, -6, -1, 18), SwitchAfterEvent = Obj("LampLit", null, -6, 99, 18) } });
    }

    /// <summary>
    /// A tap on the plane starts the zoom, and 1.5 s lets the camera finish moving.
    /// </summary>
    void Zoom(int plane) { Tap(F("Plane" + plane)); UnityHost.Run(1.5f); }
    /// <summary>
    /// Taking a gadget is two taps, the gadget and then its shown copy, followed by time for it to
    /// reach the menu.
    /// </summary>
    void Take(int i) { Tap(P(i, "Gadget").gameObject); Tap(P(i, "ShowGadet").gameObject); UnityHost.Run(1.5f); }
    /// <summary>
    /// Drags from the gadget's icon on the GUI to a screen point.
    /// </summary>
    void Drop(int i, Vector2 at) => FingerGestures.DragAndDrop(ScreenOf(P(i, "Menu_Gadget").gameObject), at);
    void Use(int i) => Drop(i, ScreenOf(P(i, "Event_Gadget").gameObject));
    float Y(int i, string part) => P(i, part).position.y;
    /// <summary>
    /// Each tap advances wheel k by one; ten taps wrap it back to 0.
    /// </summary>
    void Wheel(int k, int times) { for (int n = 0; n < times; n++) Tap(F("CodeText" + k)); }

    [Fact]
    public void ClassicLevelPlaysToTheNextScene()
    {
        // Two gadgets: the key is taken behind plane 0 and used at plane 1, which brings the box
        // down.
        Level("Level_01", "Key", "Box");
        Zoom(0);
        Assert.True(M.Scaling);
        // The label shows the object's name, Key, although Gadget_Name was set to an empty string.
        Tap(P(0, "Gadget").gameObject);
        TextMesh name = Get<TextMesh>(list, "GadgetName");
        Assert.True(M.Showing && name.gameObject.activeSelf);
        Assert.Equal("Key", name.text);
        Tap(P(0, "ShowGadet").gameObject);
        // The icon reaches 5 units in front of the menu plane at once, before the zoom-out time
        // has passed.
        Assert.True(Vector3.Distance(M.Menu_Plane.position + new Vector3(0, 0, -5), P(0, "Menu_Gadget").position) < 0.01f);
        UnityHost.Run(1.5f);
        Assert.False(M.Scaling);
        // Using the key swaps its event objects and brings the box down from 101 to 1.
        Use(0);
        Assert.Equal(99, Y(0, "Event_Gadget"), 3);
        Assert.Equal(-1, Y(0, "Gadget_After_Event"), 3);
        Assert.Equal(1, Y(1, "Gadget"), 3);

        F("_GUI").SendMessage("tsShowHint"); // what Hints does when a hint is taken
        UnityHost.Run(1.5f);
        // The hint moves the camera onto Plane1, behind which the box now lies, and hangs the
        // arrow under HA.
        Assert.True(Vector3.Distance(Camera.main.transform.position, F("Plane1").transform.position) < 0.1f);
        Assert.True(M.HintArrow.activeSelf && M.HintArrow.transform.parent == M.HA.transform);

        Take(1);
        Use(1);
        // Using the last gadget finishes the level: Level becomes 3 and LevelComplete_1 is
        // recorded. After 4.1 s the next scene in the build list is active and one interstitial
        // request has been logged.
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Contains("LevelComplete_1", Analytics.RecordedEvents);
        UnityHost.Run(4.1f);
        Assert.Equal("Level_04", SceneManager.GetActiveScene().name);
        Assert.Single(UnityHost.Log, l => l.EndsWith("showInterstitial"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AGadgetWaitsForTheEventBeforeItToPlayOthersDoNot()
    {
        Level("Level_01", "Key", "Box", "Coin");
        object key = gadgets.GetValue(0);
        // The key gets a 10 s animation, so its event is still playing when gadget 1 is tapped.
        Set(key, "HasAnimation", true);
        Set(key, "GadgetAnimation", Make<Animation>("KeyDoor"));
        Get<Animation>(key, "GadgetAnimation").clip = new AnimationClip { length = 10 };
        P(2, "Gadget").position = new Vector3(5, 1, 18); // the coin lies in sight from the start
        Zoom(0); Take(0); Use(0);
        Zoom(1);
        Tap(P(1, "Gadget").gameObject); // the key's door still opening
        Assert.False(M.Showing);
        // Back, then zoom onto plane 2, where the coin lies: with no animation of its own it can
        // be shown while the key's is still running.
        Tap(F("BackButton")); UnityHost.Run(1.5f);
        Zoom(2);
        Tap(P(2, "Gadget").gameObject);
        Assert.True(M.Showing);
    }

    [Fact]
    public void DroppedElsewhereTheGadgetGoesBackAndAReachedLevelIsNotLowered()
    {
        // A stored Level of 7 is above the 3 that finishing Level_01 sets, so it must stay 7, and
        // no event is recorded.
        PlayerPrefs.SetInt("Level", 7);
        Level("Level_01", "Key");
        Zoom(0); Take(0);
        Vector3 home = P(0, "Menu_Gadget").position;
        // Dropping on a plane or on empty screen returns the icon to its place and leaves the
        // event object at -1.
        Drop(0, ScreenOf(F("Plane0")));
        Drop(0, new Vector2(900, 300));
        Assert.True(Vector3.Distance(home, P(0, "Menu_Gadget").position) < 0.01f);
        Assert.Equal(-1, Y(0, "Event_Gadget"), 3);
        Assert.True(F("Plane1") != null);
        Use(0);
        Assert.Equal(99, Y(0, "Event_Gadget"), 3);
        Assert.Equal(7, PlayerPrefs.GetInt("Level"));
        Assert.Empty(Analytics.RecordedEvents);
        UnityHost.Run(4.1f);
        Assert.Equal("Level_04", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SwitchTurnsOnAndOffMovingItsEventObjects()
    {
        Level("Level_01", "Key");
        Zoom(0);
        Tap(F("Switch"));
        Tap(F("Switch")); // still turning: no effect
        Assert.Equal(99, F("Lamp").transform.position.y, 3);
        Assert.Equal(-1, F("LampLit").transform.position.y, 3);
        // After 1.1 s the turn has finished, so a third tap turns the switch off and the lamps
        // swap back.
        UnityHost.Run(1.1f);
        Tap(F("Switch"));
        Assert.Equal(-1, F("Lamp").transform.position.y, 3);
        Assert.Equal(99, F("LampLit").transform.position.y, 3);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void CodeWheelsWrapAndTheRightNumberUsesTheCurrentGadget()
    {
        Level("Level_01", "Key", "Box");
        // Ten taps wrap wheel 1 back to 0, and the code plane stays in view.
        Wheel(1, 10);
        Assert.Equal("0", F("CodeText1").GetComponent<TextMesh>().text);
        Assert.Equal(-2.5f, F("CodePlane").transform.position.y, 3);
        // Adding 5, 2 and 1 gives 521: the plane goes to 997.5 and gadget 0's event runs, the key
        // going away to 101, its event to 99, and gadget 1 coming down.
        Wheel(1, 5); Wheel(2, 2); Wheel(3, 1);
        Assert.Equal(997.5f, F("CodePlane").transform.position.y, 3);
        Assert.Equal(101, Y(0, "Gadget"), 3);
        Assert.Equal(99, Y(0, "Event_Gadget"), 3);
        Assert.Equal(1, Y(1, "Gadget"), 3);
        Assert.True(M.PauseButton.activeSelf && !M.Coding && FingerGestures.InputOn); // a wheel is not the digit panel's "Code"
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TitaniumCodeOpensAndTheNextTapOnTheRoomZooms()
    {
        Level("Level_01", "TitaniumKey", "Box");
        Zoom(0);
        Tap(F("TitaniumKey"));
        // 0.3 s after the tap on the titanium key, its lock menu is up.
        UnityHost.Run(0.3f);
        Assert.True(M.SetTitan && F("TitaniumMenu") != null);
        // The right digits show Right ! and, after another 0.6 s, the menu closes and the key goes
        // away.
        foreach (char d in "7245") Tap(F(d.ToString()));
        Assert.Equal("Right !", F("Titaniumtext").GetComponent<TextMesh>().text);
        Assert.True(M.Scaling); // the digits' taps reach no room object
        UnityHost.Run(0.6f);
        Assert.True(!M.SetTitan && F("TitaniumMenu") == null);
        Assert.Equal(101, Y(0, "Gadget"), 3);
        // Back zooms out, and a zoom onto plane 1 then works again.
        Tap(F("BackButton"));
        UnityHost.Run(1.5f);
        Assert.False(M.Scaling);
        Zoom(1);
        Assert.True(M.Scaling);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void LevelChoiceOpensLevelFiveForTheMainMenu()
    {
        Level("Level_01", "TitaniumKey");
        Zoom(0);
        Tap(F("TitaniumKey"));
        UnityHost.Run(0.3f);
        // The Level5 choice stores OpenedLevel 16 and BreackLevels 1 at once, and Level_A5 is
        // active after 1.1 s.
        Tap(F("Level5"));
        Assert.Equal((16, 1), (PlayerPrefs.GetInt("OpenedLevel"), PlayerPrefs.GetInt("BreackLevels")));
        UnityHost.Run(1.1f);
        Assert.Equal("Level_A5", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CodeObjectOpensTheDigitPanelTakingLevel07sCode()
    {
        Level("Level_07", "Code");
        Zoom(0);
        // Tapping the object tagged Code opens the digit panel and blocks input.
        Tap(F("Code"));
        Assert.True(M.Coding && !FingerGestures.InputOn);
        GameObject panel = F("Panel-RequesterCode");
        // The list's wheel code 521 does nothing on the digit panel; 453 is accepted in Level_07,
        // closing the panel, giving input back and running gadget 0's event.
        foreach (char d in "521") panel.SendMessage("button" + d);
        UnityHost.Run(1.5f);
        Assert.Equal(1, Y(0, "Gadget"), 3);
        foreach (char d in "453") panel.SendMessage("button" + d);
        UnityHost.Run(1.5f);
        Assert.True(FingerGestures.InputOn && !M.Coding);
        Assert.Equal(101, Y(0, "Gadget"), 3);
        Assert.Equal(99, Y(0, "Event_Gadget"), 3);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PauseMenuBlocksTapsResumesSwitchesSoundRestartsAndLeaves()
    {
        Level("Level_01", "Key");
        // While paused, a tap on a plane does not zoom, and the hint button is hidden.
        Tap(F("PauseButton"));
        Assert.True(M.SetPause && M.PauseObject.activeSelf && !M.HintButton.activeSelf);
        Zoom(0);
        Assert.False(M.Scaling);
        // Sound off sets the listener volume to 0; a second tap restores 1 and the label.
        Tap(F("SoundOffButton"));
        Assert.Equal(0f, AudioListener.volume);
        Tap(F("SoundOffButton"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("sound:on", M.SoundText.text);
        Tap(F("ResumeButton"));
        Assert.True(!M.SetPause && !M.PauseObject.activeSelf && M.HintButton.activeSelf);
        Zoom(0);
        Assert.True(M.Scaling);
        // Restart loads Level_01 a second time, and the new level starts out not zoomed.
        Tap(F("PauseButton")); Tap(F("RestartButton"));
        UnityHost.Step();
        Assert.Equal(new[] { "Level_01", "Level_01" }, UnityHost.LoadedScenes);
        Assert.False(M.Scaling);
        // The main-menu button loads the start scene.
        Tap(F("PauseButton")); Tap(F("PauseToMainMenuButton"));
        UnityHost.Step();
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TutorialPlaysToTheNextScene()
    {
        Level("Tutorial", "AccessCard", "Code");
        var tut = (PMenuTutorial)menu;
        // The tutorial's pause menu mutes the sound and relabels it.
        Tap(F("PauseButton")); Tap(F("SoundOffButton"));
        Assert.Equal(("sound:off", 0f), (tut.SoundText.text, AudioListener.volume));
        Tap(F("ResumeButton"));
        Zoom(0);
        // Tapping the card shows it and hangs the tutorial arrow on the card reader.
        Tap(P(0, "Gadget").gameObject);
        Assert.True(tut.Showing);
        Assert.Equal(tut.CardReaderObj, tut.TutorialArrow.parent);
        // Taking the card shows the tutorial text.
        Tap(P(0, "ShowGadet").gameObject);
        Assert.True(tut.TutorialText.gameObject.activeSelf);
        UnityHost.Run(1.5f);
        Assert.False(tut.Scaling);
        // Using the card hides the arrow, swaps the reader's objects and brings the Code gadget
        // down.
        Use(0);
        Assert.False(tut.TutorialArrow.gameObject.activeSelf);
        Assert.Equal(99, Y(0, "Event_Gadget"), 3);
        Assert.Equal(1, Y(1, "Gadget"), 3);
        Zoom(1);
        // Tapping Code brings the code plane down to -2.5; two taps on wheel 1 and one on wheel 2
        // give 210 and send it back up.
        Tap(F("Code"));
        Assert.Equal(-2.5f, F("CodePlane").transform.position.y, 3);
        Wheel(1, 2); Wheel(2, 1);
        Assert.Equal(997.5f, F("CodePlane").transform.position.y, 3);
        // The tutorial sets Level to 2 and records TutorialComplete, and Level_01 is active after
        // 4.1 s.
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Contains("TutorialComplete", Analytics.RecordedEvents);
        UnityHost.Run(4.1f);
        Assert.Equal("Level_01", SceneManager.GetActiveScene().name);
        Assert.Empty(UnityHost.Errors);
    }
}
