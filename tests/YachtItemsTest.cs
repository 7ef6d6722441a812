/*
 * Builds small yacht rooms in code through the helpers below and hands each build to Room for a
 * YachtSceneNames room. Each test then plays the room with Tap, Drop and UnityHost.Run and checks
 * item flags, sound play counts, PlayerPrefs keys, StaticData item states and loaded scenes. Tests
 * that keep their build in an Action pass it to Room again after UnityHost.Restart, which rebinds
 * the captured locals, to see which states come back from prefs. Items sit at z 5 so taps and
 * drops can reach them. The open clips last half a second, so waits after a tap run just past 0.5
 * s.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The yacht's rooms, built as their scenes hold them and played through taps and drops.
public class YachtItemsTest : YachtTest
{
    // A thing at (x, y, 5) before the camera, with a box collider.
    static GameObject Thing(string name, float x, float y, params Type[] components) => Box(name, x, y, 5, components);

    /// <summary>
    /// A new half-second clip is made on each read, so each item gets its own instance, shared by
    /// its open and close.
    /// </summary>
    static AnimationClip Clip => new AnimationClip { length = 0.5f };

    static T Item<T>(string name, float x, float y, bool unlocked = true) where T : OpenItem
    {
        T item = Thing(name, x, y, typeof(Animation), typeof(T)).GetComponent<T>();
        item.UNLOCKED = unlocked;
        item.OpenAnimation = item.CloseAnimation = Clip;
        return item;
    }

    /// <summary>
    /// Inactive takeable items stand in for contents that a container or safe reveals; the tests
    /// expect them to be active after it opens.
    /// </summary>
    static TakeItem Take(string name, _ItemNames item, float x, bool active = true)
    {
        TakeItem t = Thing(name, x, 0, typeof(TakeItem)).GetComponent<TakeItem>();
        t.MyName = item;
        t.gameObject.SetActive(active);
        return t;
    }

    // The inventory icon "Drag and Drop Root/Item_<item>", below the room's things.
    static CheckMenuPrefs Icon(_ItemNames item, float x)
    {
        // Each call makes its own root of this name at y -2.5, so two icons sit under separate
        // roots at their own x, below the room's things at y 0 to 2.
        Transform root = Make("Drag and Drop Root").transform;
        root.position = new Vector3(x, -2.5f, 5);
        CheckMenuPrefs icon = Make("Item_" + item, root, typeof(BoxCollider), typeof(UISprite), typeof(CheckMenuPrefs)).GetComponent<CheckMenuPrefs>();
        icon.MyName = item;
        return icon;
    }

    /// <summary>
    /// An icon reads 0 while its item is not carried and 1 once it is, as the asserts on taking and
    /// using show.
    /// </summary>
    static float Alpha(Component icon) => icon.GetComponent<UIWidget>().alpha;
    static void Drop(Component icon, Component on) => FingerGestures.DragAndDrop(ScreenOf(icon.gameObject), ScreenOf(on.gameObject));

    static ExitDoor Door(string name, float x, YachtSceneNames next, params Type[] kind)
    {
        // The extra kinds are added before ExitDoor. The camera's end point is an "Out" marker at
        // z 8, and the exit test sees the camera pass z 7.
        ExitDoor door = Thing(name, x, 2, kind.Append(typeof(ExitDoor)).ToArray()).GetComponent<ExitDoor>();
        door.NextSceneNumber = (int)next;
        door.CameraEndPosition = Make("Out").transform;
        door.CameraEndPosition.position = new Vector3(x, 2, 8);
        return door;
    }

    // The status slider: its message text and the slider that fades in and out.
    static Text StatusSlider()
    {
        MultiplyEventStatusSliderControll status = Make<MultiplyEventStatusSliderControll>("Status");
        status.Slider = Make("Slider", status.transform, typeof(Image), typeof(CanvasAlphaAppearing));
        status.MessageText = Make<Text>("Message", status.Slider.transform);
        // The slider starts inactive so the tests can tell when the status message appears and
        // when it fades away.
        status.Slider.SetActive(false);
        return status.MessageText;
    }

    [Fact]
    public void TapOpensAndClosesLockedOnesSoundLockedStatesComeBack()
    {
        // These locals are assigned inside build, so running build again after Restart rebinds
        // them to the new objects.
        OpenItem drawer = null, safe = null; OpenItemMove shelf = null; OpenItemRotate door = null; AudioSource locked = null, open = null;
        Action build = () =>
        {
            drawer = Item<OpenItem>("Drawer", 0, 0);
            drawer._ItemnameRegisration = drawer.gameObject.AddComponent<ItemnameRegisrationInversePutBack>();
            drawer.RegiseredName = _ItemNames.Yaht_tanningOil; // open: its item out of use
            safe = Item<OpenItem>("Safe", -2, 0, false);
            safe.gameObject.AddComponent<ShelfLockedDoor>();
            safe.lockedSound = _SoundNames.DoorLocked; safe.myOpenSound = _SoundNames.DoorOpen;
            shelf = Item<OpenItemMove>("Shelf", 2, 0); shelf.XMove = true;
            Transform wall = Make("Wall").transform; wall.rotation = Quaternion.Euler(0, 90, 0);
            shelf.transform.SetParent(wall); // a shelf in a turned cupboard slides along its own x
            door = Item<OpenItemRotate>("Door", 0, 2); door.YRotate = true; door.rotationAngle = 90;
            locked = Sound(_SoundNames.DoorLocked); open = Sound(_SoundNames.DoorOpen);
        };
        Room(YachtSceneNames.Hall, build);
        Tap(drawer.gameObject);
        Assert.True(drawer.ON);
        // Open state is saved under the name plus the room, here DrawerYachtHall: 1 after opening
        // and 0 after closing.
        Assert.Equal(1, PlayerPrefs.GetInt("DrawerYachtHall"));
        UnityHost.Run(0.6f);
        Tap(drawer.gameObject);
        Assert.False(drawer.ON);
        Assert.Equal(0, PlayerPrefs.GetInt("DrawerYachtHall"));
        Assert.Equal(1, open.timesPlayed);
        // With the inverse registration, a closed drawer leaves tanning oil in use with its Used
        // key at 0. Reopening it later takes the oil out of use and deletes the key.
        Assert.True(StaticData.CheckItemInUse(_ItemNames.Yaht_tanningOil) && PlayerPrefs.GetInt("Yaht_tanningOilUsed", -1) == 0);
        UnityHost.Run(0.6f);
        // Each item gets one tap. The drawer reopens, the locked safe plays only its locked sound
        // and stays shut, and the shelf and door start opening.
        foreach (Component c in new OpenItem[] { drawer, safe, shelf, door }) Tap(c.gameObject);
        Assert.False(safe.ON);
        Assert.Equal(1, locked.timesPlayed);
        Assert.False(StaticData.CheckItemInUse(_ItemNames.Yaht_tanningOil) || PlayerPrefs.HasKey("Yaht_tanningOilUsed"));
        UnityHost.Run(2);
        // Two seconds on, the shelf has slid half a unit from x 2 and the door has turned its full
        // 90 degrees.
        Assert.Equal(2.5f, shelf.transform.position.x, 3);
        Assert.Equal(90, door.transform.localEulerAngles.y, 1);

        UnityHost.Restart();
        // The rebuilt room restores each open state from prefs, with the shelf and door already at
        // their end positions, while the locked safe stays closed.
        Room(YachtSceneNames.Hall, build);
        Assert.True(drawer.ON && shelf.ON && door.ON && !safe.ON);
        Assert.Equal(2.5f, shelf.transform.position.x, 3);
        Assert.Equal(90, door.transform.localEulerAngles.y, 1);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void OpenEventsReachTheirListenersAfterEventDelay()
    {
        OpenItem light = null, curtain = null, window = null, box = null, gasSwitch = null;
        LightOnOffPanelControll panel = null; FlipPictureDependLight picture = null;
        GameObject steam = null, gasCheck = null, gasOff = null;
        PlayerPrefs.SetInt("DoorToBathSuiteRoomYachtSuiteLOCK", 1);
        Room(YachtSceneNames.Suite, () =>
        {
            light = Item<OpenItemRotateWithEvent>("Light_Switch", -3, 0);
            curtain = Item<OpenItemWithEvent>("CurtainsSecondObj", -1.5f, 0);
            window = Item<OpenItemWithEvent>("Windows0bjCrewBath", 0, 0);
            box = Item<OpenItemWithEvent>("Box1CrewBath", 1.5f, 0);
            ((OpenItemRotateWithEvent)light).EventDelay = ((OpenItemWithEvent)curtain).EventDelay = ((OpenItemWithEvent)window).EventDelay = 1;
            panel = Make<LightOnOffPanelControll>("LightPanel");
            panel.Plane = Make("Plane"); panel.PlaneInExit = Thing("PlaneInExit", 0, -2);
            picture = Make<FlipPictureDependLight>("Picture");
            picture.ImageSimple = Make("ImageSimple"); picture.ImageWithNumbers = Make("ImageWithNumbers");
            steam = Make("Steam", null, typeof(SteamDissapearingFile));
            Make<FiredObjectEventListener>("Fired").FiredObjectName = "Box1CrewBath";
            gasSwitch = Item<OpenItem>("GasSwitch", 0, 2);
            gasSwitch.gameObject.AddComponent<CheckSwitchStatusEventHandler>();
            gasSwitch.GetComponent<Collider>().enabled = false;
            gasCheck = Thing("GasCheck", 2, 2, typeof(CheckGasSwitch)); gasCheck.SetActive(false);
            gasOff = Make("GasOff", null, typeof(GasSwitchOff)); gasOff.SetActive(false);
        });
        Assert.False(panel.PlaneInExit.GetComponent<Collider>().enabled);
        foreach (OpenItem o in new[] { light, curtain, window, box }) Tap(o.gameObject);
        // At 0.9 s the gas switch collider is already enabled and the one-second events have not
        // yet run, so the panel plane and numbered picture still show.
        UnityHost.Run(0.9f);
        Assert.True(gasSwitch.GetComponent<Collider>().enabled);
        Assert.True(panel.Plane.activeSelf && picture.ImageWithNumbers.activeSelf);
        UnityHost.Run(0.2f);
        // Once the one-second events have run, the panel plane and numbered picture are hidden,
        // the plain picture shows and the steam sits at y -5.
        Assert.False(panel.Plane.activeSelf || picture.ImageWithNumbers.activeSelf);
        Assert.True(picture.ImageSimple.activeSelf);
        Assert.Equal(-5, steam.transform.position.y);
        // With the switch tapped, activating GasCheck finds its collider enabled, and activating
        // GasOff then turns the switch's collider off.
        Tap(gasSwitch.gameObject);
        gasCheck.SetActive(true);
        Assert.True(gasCheck.GetComponent<Collider>().enabled);
        gasOff.SetActive(true);
        Assert.False(gasSwitch.GetComponent<Collider>().enabled);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TapTakesAnItemDropOnALockedThingUnlocksIt()
    {
        TakeItem key = null, coin = null; CheckMenuPrefs icon = null; OpenItem box = null; AudioSource take = null, unlock = null;
        Room(YachtSceneNames.Hall, () =>
        {
            key = Take("Key", _ItemNames.Yaht_keyTo3Hall, 0);
            icon = Icon(_ItemNames.Yaht_keyTo3Hall, -3);
            box = Item<OpenItem>("Box", 2, 0, false);
            box.myUnlockSound = _SoundNames.DoorUnlock;
            box.MyInsideItem = (coin = Take("Coin", _ItemNames.Yaht_locket, 2, false)).gameObject;
            take = Sound(_SoundNames.TakeItem); unlock = Sound(_SoundNames.DoorUnlock);
        });
        Assert.Equal(0, Alpha(icon));
        // Taking the key flies it to (0, 0, 2) and holds it there, with CameraMoveButton.Coding
        // set while it shows.
        Tap(key.gameObject);
        UnityHost.Run(2);
        Assert.True(Vector3.Distance(key.transform.position, new Vector3(0, 0, 2)) < 0.03f);
        Assert.True(Get<bool>(key, "showing") && CameraMoveButton.Coding);
        // A tap on the box while the key shows only dismisses the key. The key is hidden, Coding
        // clears and the box stays shut, while the icon turns visible and the item is in use with
        // Used at 0.
        Tap(box.gameObject);
        UnityHost.Run(1);
        Assert.False(key.gameObject.activeSelf || CameraMoveButton.Coding || box.ON);
        Assert.True(StaticData.CheckItemInUse(_ItemNames.Yaht_keyTo3Hall) && Alpha(icon) == 1 && take.timesPlayed == 1);
        Assert.Equal(0, PlayerPrefs.GetInt("Yaht_keyTo3HallUsed"));

        // Dropping the icon on the locked box unlocks it at once: it marks the key used with Used
        // at 1, shows the coin and hides the icon. The box itself opens a moment later.
        Drop(icon, box);
        Assert.True(box.UNLOCKED && StaticData.CheckItemUsed(_ItemNames.Yaht_keyTo3Hall) && coin.gameObject.activeSelf && Alpha(icon) == 0);
        Assert.True(PlayerPrefs.GetInt("Yaht_keyTo3HallUsed") == 1 && unlock.timesPlayed == 1);
        UnityHost.Run(0.1f);
        Assert.True(box.ON);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void CodeLockOpensForItsCodeAndSoundsLockedWhenClosed()
    {
        CodingItem safe = null; RequesterCode panel = null;
        Room(YachtSceneNames.Suite, () =>
        {
            safe = Thing("Safe", 0, 0, typeof(Animation), typeof(CodingItem)).GetComponent<CodingItem>();
            safe.MyCode = "070847";
            safe.OpenAnimation = Clip;
            safe.LockedSound = Make<AudioSource>("Locked"); safe.MyUnlockSound = Make<AudioSource>("Unlock");
            (safe.MyInsideObject = Make("Locket")).SetActive(false);
            panel = Make<RequesterCode>("Panel-RequesterCode");
            (panel.requesterGO = Make("Requester", panel.transform)).SetActive(false);
            panel.codeText = Make<UILabel>("Code", panel.transform);
            panel.codeBG = Make<UISprite>("CodeBG", panel.transform);
        });
        // A tap on the coded safe opens the requester and sets Coding. Closing the requester
        // clears Coding and plays the locked sound once.
        Tap(safe.gameObject);
        Assert.True(panel.requesterGO.activeSelf && CameraMoveButton.Coding);
        panel.SendMessage("buttonClosePressed");
        Assert.False(CameraMoveButton.Coding);
        Assert.Equal(1, safe.LockedSound.timesPlayed);
        UnityHost.Run(0.5f);

        Tap(safe.gameObject);
        // Each digit goes to its own handler, button0 to button9, in the code's order.
        foreach (char c in "070847") panel.SendMessage("button" + c);
        UnityHost.Run(1);
        Assert.True(safe.MyUnlockSound.timesPlayed == 1 && safe.MyInsideObject.activeSelf);
        // The uncoded key is saved within the second, and the opened key only after a further 0.1
        // s, both under room plus name, here YachtSuiteSafe.
        Assert.Equal(1, PlayerPrefs.GetInt("YachtSuiteSafeuncoded"));
        UnityHost.Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("YachtSuiteSafeopened"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ExitDoorUnlockedByAnEventOpensSavesAndLoadsTheNextRoom()
    {
        ExitDoor door = null; OpenItemMoveWithEvent drawer = null; AudioSource locked = null, unlock = null;
        Room(YachtSceneNames.Hall, () =>
        {
            door = Door("DoorToCorridor", 0, YachtSceneNames.Corridor, typeof(ExitDoorRotation), typeof(ExitDoorEventUnlocker));
            door.NextSceneCameraPosition = 3;
            ExitDoorRotation turn = door.GetComponent<ExitDoorRotation>();
            turn.YRotate = true; turn.rotationAngle = 90;
            drawer = Item<OpenItemMoveWithEvent>("Drawer", 2, 0); drawer.ZMove = true; drawer.EventDelay = 0.5f;
            locked = Sound(_SoundNames.DoorLocked); unlock = Sound(_SoundNames.DoorUnlock);
        });
        Tap(door.gameObject);
        // The door is still locked, so a tap only plays the locked sound.
        Assert.Equal(1, locked.timesPlayed);
        Tap(drawer.gameObject);
        // The drawer's event, delayed 0.5 s, unlocks the door and plays the unlock sound.
        UnityHost.Run(0.6f);
        Assert.True(door.UNLOCKED && unlock.timesPlayed == 1);
        Tap(door.gameObject);
        // Tapping the unlocked door saves the next room's name and the chosen camera position at
        // once, before anything loads.
        Assert.Equal("Corridor", PlayerPrefs.GetString("Yacht_Scene"));
        Assert.Equal(3, PlayerPrefs.GetInt("Yacht_CameraPosition"));
        // At 2.9 s the door has turned and the camera is near its end point, yet Hall is still the
        // last scene; by 3.1 s Corridor has loaded.
        UnityHost.Run(2.9f);
        Assert.Equal(90, door.transform.eulerAngles.y, 1);
        Assert.True(Camera.main.transform.position.z > 7);
        Assert.Equal("Hall", UnityHost.LoadedScenes.Last());
        UnityHost.Run(0.2f);
        Assert.Equal("Corridor", UnityHost.LoadedScenes.Last());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void MultiItemDoorCountsDropsKeepsTheCountAndOpensAtTheLast()
    {
        ExitDoor door = null; CheckMenuPrefs mask = null, fins = null; Text message = null;
        Action build = () =>
        {
            door = Door("DoorToSea", 0, YachtSceneNames.SeaFloor, typeof(Animation));
            door.UnlockingWithMultiplyTtems = true;
            door.MultiplyItemCountToUnlock = 2;
            door.MultiplyItemsMessage = "More gear needed";
            door.OpenAnimation = Clip;
            mask = Icon(_ItemNames.Yaht_divingMask, -3); fins = Icon(_ItemNames.Yaht_flippers, 3);
            message = StatusSlider();
        };
        // Used keys of 0 put both gear items in the inventory before the room starts.
        PlayerPrefs.SetInt("Yaht_divingMaskUsed", 0); PlayerPrefs.SetInt("Yaht_flippersUsed", 0);
        Room(YachtSceneNames.Pool, build);
        Assert.False(message.gameObject.activeInHierarchy);
        Drop(mask, door);
        // The first drop counts 1 of 2, leaves the door locked and sets the message text.
        Assert.True(door.CurrentMultipyItemsCount == 1 && !door.UNLOCKED && message.text == "More gear needed");
        UnityHost.Run(1);
        // The slider shows the message at full alpha within a second and is gone three seconds
        // later.
        Assert.True(message.gameObject.activeInHierarchy && message.color.a == 1);
        UnityHost.Run(3);
        Assert.False(message.gameObject.activeInHierarchy);

        UnityHost.Restart();
        // ResetItems clears StaticData's item states, yet the door's count of 1 still comes back.
        // Dropping the mask again does not raise the count; the fins then reach 2 and unlock the
        // door.
        StaticData.ResetItems();
        Room(YachtSceneNames.Pool, build);
        Assert.Equal(1, door.CurrentMultipyItemsCount);
        Drop(mask, door);
        Assert.Equal(1, door.CurrentMultipyItemsCount);
        Drop(fins, door);
        Assert.True(door.UNLOCKED);
        // After the open and the camera move, SeaFloor loads within 4.2 s.
        UnityHost.Run(4.2f);
        Assert.Equal("SeaFloor", UnityHost.LoadedScenes.Last());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SwimGearPanelUnlocksItsDoorOnceAllGearIsOpened()
    {
        ExitDoor door = null; SwimGearIcon mask = null, fins = null; CheckMenuPrefs maskIcon = null, finsIcon = null; Text message = null;
        Action build = () =>
        {
            door = Door("DoorToSea", 0, YachtSceneNames.SeaFloor, typeof(Animation));
            SwimingGearPanel panel = Make<SwimingGearPanel>("GearPanel");
            // The panel unlocks MyDoor once Itemcount gear icons have been opened, and then shows
            // MyMessage.
            panel.Itemcount = 2; panel.MyDoor = door; panel.MyMessage = "Ready to dive";
            mask = Item<SwimGearIcon>("MaskIcon", -2, 0, false); mask.gameObject.AddComponent<MeshRenderer>();
            fins = Item<SwimGearIcon>("FinsIcon", 2, 0, false); fins.gameObject.AddComponent<MeshRenderer>();
            maskIcon = Icon(_ItemNames.Yaht_divingMask, -3); finsIcon = Icon(_ItemNames.Yaht_flippers, 3);
            message = StatusSlider();
        };
        PlayerPrefs.SetInt("Yaht_divingMaskUsed", 0); PlayerPrefs.SetInt("Yaht_flippersUsed", 0);
        Room(YachtSceneNames.Pool, build);
        // Dropping each item on its locked gear icon opens the icon. After the first drop the door
        // stays locked and no message shows.
        Drop(maskIcon, mask);
        UnityHost.Run(0.1f);
        Assert.True(mask.ON && !door.UNLOCKED && !message.gameObject.activeInHierarchy);
        Drop(finsIcon, fins);
        UnityHost.Run(0.1f);
        Assert.True(door.UNLOCKED && message.gameObject.activeInHierarchy && message.text == "Ready to dive");

        UnityHost.Restart();
        Room(YachtSceneNames.Pool, build);
        // After Restart, the opened gear and the unlocked door come back from prefs, and the
        // message does not show again.
        Assert.True(door.UNLOCKED && mask.ON && fins.ON && !message.gameObject.activeInHierarchy);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AnOpenOlderItemBlocksOrFreesItsYoungerOne()
    {
        OpenItem cabinet = null, tvStand = null, valve = null; FlipItem picture = null;
        GameObject tv = null; ExitDoor door = null;
        Room(YachtSceneNames.Pool, () =>
        {
            cabinet = Item<OpenItem>("Cabinet", -3, 0); tvStand = Item<OpenItem>("TVStand", 0, 0); valve = Item<OpenItem>("Valve", 3, 0);
            picture = Thing("Picture", -3, 2, typeof(Animation), typeof(FlipItem)).GetComponent<FlipItem>();
            picture.OpenAnimation = Clip;
            tv = Thing("TV", 0, 2, typeof(TVYangerItem)); tv.GetComponent<Collider>().enabled = false;
            (tv.GetComponent<TVYangerItem>().OnScreen = Make("Screen")).SetActive(false);
            door = Door("DoorsToPool", 3, YachtSceneNames.Kitchen, typeof(Animation), typeof(DoorsToPoolYangerItem));
            // Each older item drives its YangerItem. An open cabinet blocks the picture flip, an
            // open TV stand enables the TV's collider and screen, and opening the valve unlocks
            // the pool doors.
            cabinet.YangerItem = picture.gameObject; tvStand.YangerItem = tv; valve.YangerItem = door.gameObject;
        });
        // With the cabinet open the picture tap does nothing, while the open TV stand has already
        // switched the TV on.
        foreach (Component c in new Component[] { cabinet, tvStand, picture }) Tap(c.gameObject);
        Assert.False(picture.ON);
        Assert.True(tv.GetComponent<Collider>().enabled && tv.GetComponent<TVYangerItem>().OnScreen.activeSelf);
        UnityHost.Run(0.6f);
        // Closing the TV stand turns the TV's collider and screen off again.
        Tap(tvStand.gameObject);
        Assert.False(tv.GetComponent<Collider>().enabled || tv.GetComponent<TVYangerItem>().OnScreen.activeSelf);
        // Closing the cabinet frees the picture, so the next tap flips it.
        Tap(cabinet.gameObject);
        Tap(picture.gameObject);
        Assert.True(picture.ON);

        Assert.False(door.UNLOCKED);
        Tap(valve.gameObject);
        // Opening the valve alone unlocks the door and at once saves Kitchen as the next room,
        // which loads within 3.1 s.
        Assert.True(door.UNLOCKED);
        Assert.Equal("Kitchen", PlayerPrefs.GetString("Yacht_Scene"));
        UnityHost.Run(3.1f);
        Assert.Equal("Kitchen", UnityHost.LoadedScenes.Last());
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void SavedStatesAndItemStatusesComeBackFromPrefs()
    {
        // The keys are preset before the build. A LOCK of 1 reads back as unlocked, a plain key of
        // 1 as open, and Safeuncoded with Safeopened as a solved safe. A Used of 1 means used,
        // while 0 means carried.
        foreach (string k in new[] { "BoxYachtHallLOCK", "BoxYachtHall", "ChestYachtHall", "YachtHallSafeuncoded", "YachtHallSafeopened", "DoorYachtHallLOCK", "Yaht_hammerUsed" })
            PlayerPrefs.SetInt(k, 1);
        PlayerPrefs.SetInt("Yaht_knifeUsed", 0);
        TakeItem knife = null, hook = null, coin = null; OpenItem box = null, chest = null;
        CodingItem safe = null; ExitDoor door = null; CheckMenuPrefs knifeIcon = null, hammerIcon = null;
        Room(YachtSceneNames.Hall, () =>
        {
            knife = Take("Knife", _ItemNames.Yaht_knife, 0);
            hook = Take("Hook", _ItemNames.Yaht_hook, 0, false); coin = Take("Coin", _ItemNames.Yaht_locket, 0, false);
            box = Item<OpenItem>("Box", -2, 0, false); box.MyInsideItem = coin.gameObject;
            box._ItemnameRegisration = box.gameObject.AddComponent<ItemnameRegisration>();
            box.RegiseredName = _ItemNames.Yaht_net;
            chest = Item<OpenItem>("Chest", 0, 0); chest.MyInsideItem = knife.gameObject;
            chest._ItemnameRegisration = chest.gameObject.AddComponent<ItemnameRegisrationInversePutBack>();
            chest.RegiseredName = _ItemNames.Yaht_tanningOil;
            safe = Thing("Safe", 2, 0, typeof(Animation), typeof(CodingItem)).GetComponent<CodingItem>();
            safe.OpenAnimation = Clip; safe.MyInsideObject = hook.gameObject;
            door = Door("Door", 0, YachtSceneNames.Corridor, typeof(Animation));
            knifeIcon = Icon(_ItemNames.Yaht_knife, -3); hammerIcon = Icon(_ItemNames.Yaht_hammer, 3);
        });
        // The box opens from prefs and shows its coin. With Used at 0 the knife counts as carried,
        // so it is not shown in the open chest.
        Assert.True(box.UNLOCKED && box.ON && coin.gameObject.activeSelf);
        Assert.True(chest.ON && !knife.gameObject.activeSelf);
        // The open box's plain registration puts the net in use, while the open chest's inverse
        // one takes tanning oil out of use.
        Assert.True(StaticData.CheckItemInUse(_ItemNames.Yaht_net) && !StaticData.CheckItemInUse(_ItemNames.Yaht_tanningOil));
        Assert.True(Get<bool>(safe, "opened") && hook.gameObject.activeSelf && door.UNLOCKED);
        Assert.True(StaticData.CheckItemInUse(_ItemNames.Yaht_knife) && StaticData.CheckItemUsed(_ItemNames.Yaht_hammer));
        // Icons follow item states: the carried knife shows at alpha 1 and the used hammer is
        // hidden.
        Assert.True(Alpha(knifeIcon) == 1 && Alpha(hammerIcon) == 0);
        Assert.Empty(UnityHost.Errors);
    }
}
