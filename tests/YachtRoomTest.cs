/*
 * Exercises yacht room components by building each room in code through Room with a builder
 * callback. The tests then drive the room with Tap, button clicks, UnityHost.Run to advance time
 * and UnityHost.Restart to simulate a new start. Checks fall on transforms, PlayerPrefs keys,
 * StaticData item statuses, AudioSource play counts and loaded scenes, and most tests end by
 * requiring UnityHost.Errors to be empty. The jet ski and test-menu tests keep the built objects
 * in instance fields that a room-building method fills before the asserts read them. The
 * persistence tests rebuild the same room after a restart to read saved state back.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The yacht's wooden puzzle, jet ski, sounds, hint steps, map, camera spots and test menus,
// in rooms built as their scenes hold them.
public class YachtRoomTest : YachtTest
{
    /// <summary>
    /// Builds an unlocked OpenItem subtype on a box with an Animation component, giving it fresh
    /// empty open and close clips so opening needs no key and has clips to play; callers may change
    /// a clip afterwards, as the jet ski room does.
    /// </summary>
    static T Opener<T>(string name, float x, float y) where T : OpenItem
    {
        T item = Box(name, x, y, 10, typeof(Animation), typeof(T)).GetComponent<T>();
        item.UNLOCKED = true;
        item.OpenAnimation = new AnimationClip();
        item.CloseAnimation = new AnimationClip();
        return item;
    }

    // The wooden puzzle: twelve buttons in a row, all up, and the cover (with a hammer inside) they open.
    static GameObject[] WoodenPuzzle()
    {
        // The cover opens by turning 90 degrees about Y, and its hammer starts inactive so the
        // tests can see opening turn it on.
        OpenItemRotate cover = Make("Cover", null, typeof(OpenItemRotate), typeof(PuzzleCover)).GetComponent<OpenItemRotate>();
        cover.UNLOCKED = cover.YRotate = true;
        cover.rotationAngle = 90;
        cover.MyInsideItem = Make<TakeItem>("Hammer", cover.transform).gameObject;
        cover.MyInsideItem.GetComponent<TakeItem>().MyName = _ItemNames.Yaht_hammer;
        cover.MyInsideItem.SetActive(false);
        cover.GetComponent<PuzzleCover>().OpenPause = 0.5f;
        return Enumerable.Range(0, 12).Select(i =>
        {
            // Buttons sit 0.5 apart and are centred on zero at depth 10: i = 0 gives x = -2.75 and
            // i = 11 gives x = 2.75.
            GameObject b = Box("Button" + i, -2.75f + 0.5f * i, 0, 10, typeof(SoundEventer), typeof(woodenPuzzleButton));
            b.transform.localScale = Vector3.one * 0.4f;
            var button = b.GetComponent<woodenPuzzleButton>();
            button.MyNumber = i;
            // Each button's Down child marks its pressed position one local unit deeper; with the
            // 0.4 scale that is 0.4 world units.
            button.CloseTransformPos = Make("Down", b.transform).transform;
            button.CloseTransformPos.localPosition = new Vector3(0, 0, 1);
            return b;
        }).ToArray();
    }

    /// <summary>
    /// Reads the cover's Y turn, which is 0 while closed and 90 once it has opened.
    /// </summary>
    static float CoverAngle => GameObject.Find("Cover").transform.localEulerAngles.y;

    [Fact]
    public void WoodenPuzzleOpensItsCoverForTheRightPattern()
    {
        GameObject[] buttons = null;
        Room(YachtSceneNames.CrewQuarters, () => buttons = WoodenPuzzle());
        // Presses exactly buttons 1, 4, 5, 6 and 10, and each Tap must report true.
        foreach (int i in new[] { 1, 4, 5, 6, 10 }) Assert.True(Tap(buttons[i]));   // down: the right pattern
        UnityHost.Run(1.5f);
        Assert.Equal(90f, CoverAngle, 1);
        Assert.True(GameObject.Find("Cover/Hammer").activeSelf);
        // The open state is saved under Yacht_Cover, so a rebuilt room can come up already open.
        Assert.Equal(1, PlayerPrefs.GetInt("Yacht_Cover"));
        // Button 0 was never pressed and stays at z 10, while button 1 sits at its Down position,
        // 10 + 1 × 0.4 = 10.4; rounding to three places absorbs float error.
        Assert.Equal(new[] { 10f, 10.4f }, buttons.Take(2).Select(b => (float)Math.Round(b.transform.position.z, 3)));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PuzzleCoverWaitsForTheWholePatternAndStaysOpen()
    {
        GameObject[] buttons = null;
        Room(YachtSceneNames.CrewQuarters, () => buttons = WoodenPuzzle());
        // Adds button 0 to the right five, so the cover must stay shut.
        foreach (int i in new[] { 1, 4, 5, 6, 0 }) Tap(buttons[i]);
        UnityHost.Run(1.5f);
        Assert.Equal(0f, CoverAngle, 1);
        Tap(buttons[0]);                          // back up: one button still missing
        UnityHost.Run(1.5f);
        Assert.Equal(0f, CoverAngle, 1);
        // Pressing button 10 completes the pattern with nothing extra down, and only now does the
        // cover turn.
        Tap(buttons[10]);
        UnityHost.Run(1.5f);
        Assert.Equal(90f, CoverAngle, 1);

        // After the restart, the rebuilt cover comes up at 90 degrees with its hammer shown from
        // saved state alone, with no tap.
        UnityHost.Restart();
        Room(YachtSceneNames.CrewQuarters, () => WoodenPuzzle());
        Assert.Equal(90f, CoverAngle, 1);
        Assert.True(GameObject.Find("Cover/Hammer").activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    /// <summary>
    /// Filled by JetSkiRoom; xUnit makes a new instance of the test class per test, so each test
    /// has its own room.
    /// </summary>
    JetSki jet;
    OpenItem cover, gate;
    AudioSource engine;

    /// <summary>
    /// Builds the sea floor room: an engine sound source, the jet ski with a seat at (1, 1, 8)
    /// turned 30 degrees, a cover whose YangerItem is the jet ski, and a gate set as the jet ski's
    /// Gate; returns the transform the tests treat as the camera.
    /// </summary>
    Transform JetSkiRoom() => Room(YachtSceneNames.SeaFloor, () =>
    {
        engine = Sound(_SoundNames.DoorOpen);
        jet = Opener<JetSki>("JetSki", 1, 0);
        // A 10 s open clip is still playing at the check made 2 s after the tap.
        jet.OpenAnimation.length = 10;
        // The open sound has the same name as the engine source, so that source's play count shows
        // whether the ride started.
        jet.myOpenSound = _SoundNames.DoorOpen;
        jet._camera = Camera.main.transform;
        jet.EscaperPosition = Make("Seat", jet.transform).transform;
        jet.EscaperPosition.position = new Vector3(1, 1, 8);
        jet.EscaperPosition.rotation = Quaternion.Euler(0, 30, 0);
        cover = Opener<OpenItem>("JetCover", -1, 0);
        cover.YangerItem = jet.gameObject;
        jet.Gate = gate = Opener<OpenItem>("Gate", 0, 3);
    });

    [Fact]
    public void JetSkiTakesTheCameraToThePilotSeatOnceItsOlderItemIsOpen()
    {
        Transform cam = JetSkiRoom();
        // The jet ski is tapped 1.1 s after its cover, once the cover has had time to open.
        Tap(cover.gameObject);
        UnityHost.Run(1.1f);
        Tap(jet.gameObject);
        UnityHost.Run(2);
        // After two seconds the camera only has to be within 0.16 units and 2 degrees of the seat,
        // not exactly on it.
        Assert.True(Vector3.Distance(cam.position, jet.EscaperPosition.position) < 0.16f);
        Assert.True(Quaternion.Angle(cam.rotation, jet.EscaperPosition.rotation) < 2);
        Assert.True(gate.ON);
        Assert.True(jet.MyAnim.IsPlaying("open"));
        Assert.Equal(1, engine.timesPlayed);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void JetSkiStaysWhileItsOlderItemIsClosed()
    {
        Transform cam = JetSkiRoom();
        // Tapped before its cover has ever opened, the jet ski must not react.
        Tap(jet.gameObject);
        UnityHost.Run(2);
        Tap(cover.gameObject);                    // opened and closed again
        UnityHost.Run(1.1f);
        Tap(cover.gameObject);
        UnityHost.Run(1.1f);
        Tap(jet.gameObject);
        UnityHost.Run(2);
        // None of the jet ski taps moved the camera from the origin, opened the gate or played the
        // engine sound.
        Assert.Equal(Vector3.zero, cam.position);
        Assert.False(gate.ON);
        Assert.Equal(0, engine.timesPlayed);
    }

    [Fact]
    public void EachSoundEventPlaysOnlyTheSourceOfItsName()
    {
        AudioSource take = null, open = null, locked = null;
        SoundEventer eventer = null;
        Button testSound = null;
        Room(YachtSceneNames.Hall, () =>
        {
            // Three sources are named after three sounds; only the one matching a request may
            // play.
            take = Sound(_SoundNames.TakeItem);
            open = Sound(_SoundNames.DoorOpen);
            locked = Sound(_SoundNames.DoorLocked);
            eventer = Make<SoundEventer>("Eventer");
            eventer.MySoundName = _SoundNames.DoorOpen;
            GameObject b = Make("TestSound", null, typeof(Button), typeof(TestSound));
            b.GetComponent<TestSound>().Sound = _SoundNames.DoorLocked;
            testSound = b.GetComponent<Button>();
        });
        // The eventer plays its DoorOpen name once and leaves the other two sources at zero; the
        // test button then adds one play to DoorLocked only.
        eventer.CreateSoundEvent();
        Assert.Equal(new[] { 0, 1, 0 }, new[] { take, open, locked }.Select(s => s.timesPlayed));
        testSound.onClick.Invoke();
        Assert.Equal(new[] { 0, 1, 1 }, new[] { take, open, locked }.Select(s => s.timesPlayed));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void HintStepsReachTheHintsControllerYacht()
    {
        HintsControllerYacht steps = null;
        Room(YachtSceneNames.Hall, () =>
        {
            steps = Make<HintsControllerYacht>("HintsControllerYacht-Persistent");
            // Hint steps, in order: take the knife, use the knife, take the hook.
            Make<HintControll>("Hints").Hints = new[]
            {
                new HintClass { hintType = HintType.Take, ItemName = _ItemNames.Yaht_knife },
                new HintClass { hintType = HintType.Use, ItemName = _ItemNames.Yaht_knife },
                new HintClass { hintType = HintType.Take, ItemName = _ItemNames.Yaht_hook },
            };
        });
        StaticData.SetInUse(_ItemNames.Yaht_knife, true);     // as TakeItem takes it
        StaticData.SetUsed(_ItemNames.Yaht_knife);            // as OpenItem.OnOpen uses it
        StaticData.SetInUse(_ItemNames.Yaht_magnet, true);    // no step
        // The knife's two status changes reach steps 1 and 2, while the magnet, absent from the
        // hint list, adds none.
        Assert.Equal(new[] { 1, 2 }, steps.ReachedSteps);
        // Reached steps are saved as a comma-joined list under Yacht_HintSteps.
        Assert.Equal("1,2", PlayerPrefs.GetString("Yacht_HintSteps"));
        Assert.Empty(UnityHost.Errors);
    }

    // The map panel (closed): floors, a pointer, the Hall's and the Corridor's spots, and for three
    // items a mark where each is used (event) and where it is found (item).
    static MapControll Map()
    {
        GameObject panel = Make("Map", null, typeof(RectTransform), typeof(Image), typeof(Slider), typeof(Text), typeof(MapFloorsAndScroll), typeof(MapControll));
        var map = panel.GetComponent<MapControll>();
        // All map parts live on the one panel object, so the floor scroller's image, slider and
        // text are that panel's own components.
        var floors = map.ScrollMap = panel.GetComponent<MapFloorsAndScroll>();
        floors._rectrMap = (RectTransform)panel.transform;
        floors.MapImage = panel.GetComponent<Image>();
        floors.TestFloorSlider = panel.GetComponent<Slider>();
        floors.FloorText = panel.GetComponent<Text>();
        map.PlayerPointer = Make("Pointer", panel.transform).transform;
        // The index sets the spacing: the Hall's spot is at (0, 20, 0) and the Corridor's at (10,
        // 20, 0), both on floor 2.
        map.PlayerPositions = new[] { YachtSceneNames.Hall, YachtSceneNames.Corridor }.Select((room, i) =>
        {
            Transform spot = Make(room + "Spot", panel.transform).transform;
            spot.position = new Vector3(10 * i, 20, 0);
            return new MapControll.ScenePositions { Position = spot, SceneName = room, floor = 2 };
        }).ToArray();
        map.MapObjects = new[] { _ItemNames.Yaht_knife, _ItemNames.Yaht_hook, _ItemNames.Yaht_pin }.Select(item => new MapObjects
        {
            ItemName = item,
            EventOjbect = Make(item + "Event", panel.transform),
            ItemObject = Make(item + "Item", panel.transform),
        }).ToArray();
        // Every mark starts hidden, so a test sees only what the map turns on when shown.
        foreach (MapObjects m in map.MapObjects) { m.EventOjbect.SetActive(false); m.ItemObject.SetActive(false); }
        panel.SetActive(false);
        return map;
    }

    /// <summary>
    /// Names of the marks now active, in MapObjects order, with each item's event mark before its
    /// item mark.
    /// </summary>
    static string[] Shown(MapControll map) => map.MapObjects.SelectMany(m => new[] { m.EventOjbect, m.ItemObject }).Where(g => g.activeSelf).Select(g => g.name).ToArray();

    [Fact]
    public void MapPointsAtTheRoomAndShowsWhereTheItemInUseGoes()
    {
        // With the knife's key at 1 and the hook's at 0, the map shows only the hook's event mark.
        PlayerPrefs.SetInt("Yaht_knifeUsed", 1);
        PlayerPrefs.SetInt("Yaht_hookUsed", 0);
        MapControll map = null;
        Room(YachtSceneNames.Corridor, () => map = Map());
        map.gameObject.SetActive(true);
        // The player is in the Corridor, the second entry, so the pointer goes to (10, 20, 0).
        Assert.Equal(new Vector3(10, 20, 0), map.PlayerPointer.position);
        Assert.Equal(new[] { "Yaht_hookEvent" }, Shown(map));
        Assert.Equal(0.26f, map.ScrollMap.MapImage.fillAmount);
        // Hiding the map turns every mark off again.
        map.gameObject.SetActive(false);
        Assert.Empty(Shown(map));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MapFillsTheEnabledFloorsAndShowsTheNextItemToFind()
    {
        // The fill checked below depends on this enabled-floor count of 3.
        PlayerPrefs.SetInt("Yacht_FloorEnable", 3);
        PlayerPrefs.SetInt("Yaht_knifeUsed", 1);
        MapControll map = null;
        Room(YachtSceneNames.Hall, () => map = Map());
        map.gameObject.SetActive(true);
        Assert.Equal(0.76f, map.ScrollMap.MapImage.fillAmount);
        // With the knife used, the one mark shown is where the hook is found, not where it is
        // used.
        Assert.Equal(new[] { "Yaht_hookItem" }, Shown(map));
        UnityHost.Run(0.5f);
        map.ScrollMap.TestFloorSlider.value = 1;  // the test slider shows a floor
        // Slider value 1 sets the fill to 0.51 and labels the floor as 2.
        Assert.Equal(0.51f, map.ScrollMap.MapImage.fillAmount);
        Assert.Equal("Floor : 2", map.ScrollMap.FloorText.text);
    }

    /// <summary>
    /// Makes a tappable camera spot numbered num at x and depth 10, whose View child at view is
    /// where the camera goes when the spot is chosen.
    /// </summary>
    static ScaleObjectController Spot(int num, float x, Vector3 view)
    {
        var spot = Box("Spot" + num, x, 0, 10, typeof(ScaleObjectController)).GetComponent<ScaleObjectController>();
        spot.Num = num;
        spot.PosititonObject = Make("View" + num).transform;
        spot.PosititonObject.position = view;
        return spot;
    }

    [Fact]
    public void CameraStartsAtTheSavedSpotAndMovesToATappedOne()
    {
        // A saved camera position of 2 selects spot b at start.
        PlayerPrefs.SetInt("Yacht_CameraPosition", 2);
        ScaleObjectController a = null, b = null;
        EnableDisableCameraMoveNGUIMenu menu = null;
        Transform cam = Room(YachtSceneNames.Hall, () =>
        {
            a = Spot(1, -2, new Vector3(-2, 0, 5));
            b = Spot(2, 2, new Vector3(0, 0.5f, 0));
            menu = Make<EnableDisableCameraMoveNGUIMenu>("Menu");
        });
        // The camera begins at spot 2's view with that spot's collider off, so the current spot
        // cannot be tapped.
        Assert.Equal(new Vector3(0, 0.5f, 0), cam.position);
        Assert.False(b.GetComponent<Collider>().enabled);
        menu.DisableCameraMove();                 // an NGUI menu is open
        // While camera movement is disabled, tapping spot a leaves the camera where it was.
        Tap(a.gameObject);
        UnityHost.Run(2);
        Assert.Equal(new Vector3(0, 0.5f, 0), cam.position);
        menu.EnableCameraMove();
        Tap(a.gameObject);
        UnityHost.Run(2);
        // Once movement is enabled, the tap moves the camera exactly to a's view, saves 1 as the
        // camera position and swaps which collider is off.
        Assert.Equal(new Vector3(-2, 0, 5), cam.position);
        Assert.Equal(1, StaticData.GetCameraPos());
        Assert.False(a.GetComponent<Collider>().enabled);
        Assert.True(b.GetComponent<Collider>().enabled);
        Assert.Empty(UnityHost.Errors);
    }

    // A test menu: its opener button, the closed menu with its list and off button, the button prefab.
    static Button TestMenu(Type menuType, Type buttonType, Type offButton, out GameObject menu)
    {
        // The opener carries the menu component on a button; Set writes that component's Menu,
        // ButtonPref and ScrollMenu members by name, pointing them at the menu, the inactive
        // prefab and the List child.
        GameObject opener = Make(menuType.Name, null, typeof(Button), menuType);
        menu = Make(menuType.Name + "Menu");
        Make("Off", menu.transform, typeof(Button), offButton);
        // The prefab's button component is cast to TestButtonTakeItem, so buttonType must be that
        // type or derive from it; it gets a Text child for its label.
        GameObject prefab = Make("ItemButton", null, typeof(Button), typeof(Image), buttonType);
        ((TestButtonTakeItem)prefab.GetComponent(buttonType)).MyText = Make<Text>("Text", prefab.transform);
        prefab.SetActive(false);
        Component c = opener.GetComponent(menuType);
        Set(c, "Menu", menu);
        Set(c, "ButtonPref", prefab);
        Set(c, "ScrollMenu", Make("List", menu.transform));
        // The menu starts closed, and the opener's click shows it.
        menu.SetActive(false);
        return opener.GetComponent<Button>();
    }

    static void Icon(_ItemNames item)
    {
        // All icons share one Drag and Drop Root, made by the first call and found by later ones.
        Transform root = GameObject.Find("Drag and Drop Root")?.transform ?? Make("Drag and Drop Root").transform;
        // Each icon's CheckMenuPrefs names its item; Alpha reads the widget, which becomes 1 once
        // the item is taken in the tests.
        Make("Item_" + item, root, typeof(UIWidget), typeof(CheckMenuPrefs)).GetComponent<CheckMenuPrefs>().MyName = item;
    }

    static float Alpha(_ItemNames item) => GameObject.Find("Drag and Drop Root/Item_" + item).GetComponent<UIWidget>().alpha;
    /// <summary>
    /// Clicks the i-th row of a menu's List; rows follow item value order, so row 1 is the knife
    /// and row 3 the hook.
    /// </summary>
    static void Row(GameObject menu, int i) => menu.transform.Find("List").GetChild(i).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Filled by TestMenus with the two opener buttons and their menus.
    /// </summary>
    Button take, use;
    GameObject takeMenu, useMenu;

    /// <summary>
    /// Builds the Hall with icons for the knife and the hook, plus a take menu and a use menu.
    /// </summary>
    void TestMenus() => Room(YachtSceneNames.Hall, () =>
    {
        Icon(_ItemNames.Yaht_knife);
        Icon(_ItemNames.Yaht_hook);
        take = TestMenu(typeof(TestTakeItemMenu), typeof(TestButtonTakeItem), typeof(TestItemsMenuOffButton), out takeMenu);
        use = TestMenu(typeof(TestUsedItemMenu), typeof(TestBuutonUseItem), typeof(TestUsedItemOffButton), out useMenu);
    });

    [Fact]
    public void TestMenusListEveryItemAndTakeOrUseIt()
    {
        TestMenus();
        var rows = takeMenu.transform.Find("List").GetComponentsInChildren<TestButtonTakeItem>(true);
        // The take menu lists 98 rows, one per item value from 0 to 97, in order.
        Assert.Equal(Enumerable.Range(0, 98), rows.Select(r => (int)r.MyName));
        Assert.Equal(new[] { "diving Mask", "key to jet " }, new[] { rows[18], rows[95] }.Select(r => r.MyText.text));
        // Exactly these five item rows are coloured red.
        Assert.Equal(new[] { 18, 19, 34, 60, 65 }, rows.Where(r => r.GetComponent<Image>().color == Color.red).Select(r => (int)r.MyName));
        Assert.Equal(98, useMenu.transform.Find("List").childCount);

        take.onClick.Invoke();
        // The Off button closes the menu without taking anything.
        takeMenu.transform.Find("Off").GetComponent<Button>().onClick.Invoke();
        Assert.False(takeMenu.activeSelf);
        take.onClick.Invoke();
        // The knife's icon is hidden before the take; taking it from row 1 shows the icon, marks
        // the knife in use and closes the menu.
        Assert.Equal(0f, Alpha(_ItemNames.Yaht_knife));
        Row(takeMenu, 1);
        Assert.Equal(1f, Alpha(_ItemNames.Yaht_knife));
        Assert.True(StaticData.CheckItemInUse(_ItemNames.Yaht_knife));
        Assert.False(takeMenu.activeSelf);

        use.onClick.Invoke();
        // Using row 3 saves the hook as used, with Yaht_hookUsed set to 1, and closes the use
        // menu.
        Row(useMenu, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Yaht_hookUsed"));
        Assert.False(useMenu.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ItemsTakenOrUsedInTheTestMenusHaveThatStatusAtTheNextStart()
    {
        TestMenus();
        take.onClick.Invoke();
        Row(takeMenu, 1);
        use.onClick.Invoke();
        Row(useMenu, 3);
        UnityHost.Restart();
        StaticData.ResetItems();                 // a new start: no item statuses in memory
        TestMenus();
        // The knife is back in use with its icon shown, and the hook counts as used but not in
        // use, with its icon hidden.
        Assert.True(StaticData.CheckItemInUse(_ItemNames.Yaht_knife));
        Assert.True(StaticData.CheckItemUsed(_ItemNames.Yaht_hook));
        Assert.False(StaticData.CheckItemInUse(_ItemNames.Yaht_hook));
        Assert.Equal(new[] { 1f, 0f }, new[] { Alpha(_ItemNames.Yaht_knife), Alpha(_ItemNames.Yaht_hook) });
    }

    [Fact]
    public void ResetPrefsButtonClearsPrefsAndReloadsTheRoom()
    {
        // With a knife key of 0, the knife reads as in use at start.
        PlayerPrefs.SetInt("Yaht_knifeUsed", 0);
        Button reset = null;
        Room(YachtSceneNames.Hall, () => reset = Make("Reset", null, typeof(Button), typeof(ResetPrefsButton)).GetComponent<Button>());
        Assert.True(StaticData.CheckItemInUse(_ItemNames.Yaht_knife));
        // The click deletes the prefs at once, but the Hall reloads only after time passes, so the
        // scene list gains its second Hall during the 1.1 s run.
        reset.onClick.Invoke();
        Assert.False(PlayerPrefs.HasKey("Yaht_knifeUsed"));
        UnityHost.Run(1.1f);
        Assert.Equal(new[] { "Hall", "Hall" }, UnityHost.LoadedScenes);
        // With the key gone, the reloaded room no longer has the knife in use.
        Assert.False(StaticData.CheckItemInUse(_ItemNames.Yaht_knife));
        Assert.Empty(UnityHost.Errors);
    }
}
