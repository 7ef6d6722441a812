/*
 * Handles touch input for a level scene: picking up gadgets, dragging them from the inventory onto
 * scene targets, zoom and camera moves, switches, code entry, hints and the pause menu. Start maps
 * each object name from GList to its index, so that taps and drops can turn a touched object's
 * name into the shared Gadget_Number. Tap, finger-down, drag and finger-up handlers read and write
 * that index and a set of mode flags (SetPause, SetTitan, Scaling, Showing, Coding, MenuDragging,
 * GUIPressed), which decide which branch runs for each touch. Per-level booleans set once in Start
 * choose level-specific rules in the tap, drop and hint paths.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


	/// <summary>
	/// Most input arrives through the handler methods named after gesture types (OnTapMain, OnTap,
	/// OnFingerDown, OnDrag, OnFingerUp); their behaviour depends on the flags below, several of
	/// which are public and can be set from outside.
	/// </summary>
	public class Pleyer_Menu : MonoBehaviour {
    //Camera
    public Camera_Move Cam;
    //Gadget List
    public GadgetsList GList;
    public Transform Menu_Plane;

	//Gadget List index
	 Dictionary<string, int> GadgetList = new Dictionary<string, int>();
     /// <summary>
     /// Together with GadgetList above, these map a scene object's name to its index in the GList
     /// arrays. If two objects share a name, the later index overwrites the earlier one.
     /// </summary>
     Dictionary<string, int> MenuGadgetList = new Dictionary<string, int>();
     Dictionary<string, int> EventGadgetList = new Dictionary<string, int>();
     Dictionary<string, int> ShowGadgetList = new Dictionary<string, int>();
     Dictionary<string, int> SwitchesList = new Dictionary<string, int>();

    /// <summary>
    /// The GUI button used at Resume is PauseButton, together with HintButton and BackButton; Pause
    /// and Resume toggle these objects against PauseObject.
    /// </summary>
    public GameObject PauseButton;
    public GameObject PauseObject;
    /// <summary>
    /// Highlight object moved onto the pressed Pause, Back or Hint button in OnFingerDown and
    /// hidden again in OnFingerUp.
    /// </summary>
    public GameObject PauseActiveButton;
    public Transform ResumeButton;
    public Transform MainMenuButton;
    public Transform RestartButton;
    public Transform SounOffButton;
    /// <summary>
    /// Highlight for buttons tagged PauseButtons, handled the same way but hidden only when
    /// PauseActiveButton is not showing.
    /// </summary>
    public GameObject ActiveButton;
    public GameObject HintButton;
    public Transform BackButton;
    public TextMesh SoundText;
    /// <summary>
    /// Any tap, finger-down or drag hides the hint arrow. Only ShowHint turns it back on, after
    /// reparenting it under HA.
    /// </summary>
    public GameObject HintArrow;
    /// <summary>
    /// Parent object that ShowHint places in GUI-local coordinates; HintArrow follows it as its
    /// child.
    /// </summary>
    public GameObject HA;

    /// <summary>
    /// Index of the current gadget, shared by all handlers. Taps, drops, code results and Start
    /// overwrite it, and ShowHint and tsShowHint read it to choose the next target.
    /// </summary>
    public int Gadget_Number;
    public int SwitchNumber;

    /// <summary>
    /// World position of a menu gadget when its drag began. A drop that misses a valid target sends
    /// the gadget back here.
    /// </summary>
    private Vector3 Menu_Gadget_Start_Position;

    /// <summary>
    /// Half of the GUI space size, stored in Start so OnDrag can centre converted touch positions
    /// on the origin.
    /// </summary>
    private float Half_Of_Screen_Width;
    private float Half_Of_Screen_Height;

    /// <summary>
    /// Set when the digit-code panel is opened. Nothing in this class clears it, so the panel opens
    /// only once unless code elsewhere resets the flag.
    /// </summary>
    public bool Coding;

    /// <summary>
    /// Index of the finger that started the current menu drag. OnDrag and OnFingerUp ignore every
    /// other finger.
    /// </summary>
    int dragFingerIndex;
    
    int dragFinger;
    
     /// <summary>
     /// False until the first gadget is taken into the menu. ShowHint and tsShowHint use it to
     /// choose the first-gadget target.
     /// </summary>
     public bool FirstGadgetTaken;
    public bool MenuDragging;
    public bool SetPause;
    public bool SetTitan;
    public bool Scaling;
    public bool Showing;
    /// <summary>
    /// Set when a finger lands on a GUI button or a titanium number key, and cleared only when a
    /// finger-down selects nothing. While it is set, tap-to-zoom and zoomed-in picking are blocked.
    /// </summary>
    public bool GUIPressed;

    /// <summary>
    /// Scene that LoadLevel opens. It must be set before each Invoke("LoadLevel", ...), because the
    /// value is read when the delayed call fires.
    /// </summary>
    private string LevelName;
    /// <summary>
    /// Number of titanium digit presses since the last clear; CodeNumber indexes GList.TitaniumCode
    /// and moves to the next code after each match.
    /// </summary>
    int CodeCount;
    int CodeNumber;

   /// <summary>
   /// Level flags, set from the active scene name in Start. At most one is true. They select the
   /// per-level branches in the tap, drop and hint logic.
   /// </summary>
   public bool lev11;
    bool lev12;
    bool lev02;
    bool lev03;
    bool lev05;
    bool lev06;
    bool lev07;
    bool lev08;
    bool lev09;
    bool levA1;
    bool LevA3;
    bool levA4;
    bool LevA5;

    /// <summary>
    /// True when the gadget before the tapped one is still playing its animation; a pickup is then
    /// ignored.
    /// </summary>
    bool AnimPlaying;

	/// <summary>
	/// Runs once before input arrives. It applies level-specific setup, then fills the
	/// name-to-index maps that every input handler relies on.
	/// </summary>
	void Start () {
	
        // PlayerPrefs.GetInt returns 0 when the key is absent, so the Level_A2 swap below happens
        // only when BL was saved as 1.
        int BLevel = PlayerPrefs.GetInt("BL");
        if(SceneManager.GetActiveScene().name == "Level_A2")
        {
            if (BLevel == 1)
            {
                // In Level_A2 with BL set, gadget 0 is removed from the scene and gadget 3 is
                // placed in the menu as the current gadget.
                GList.GadgetDisappear(0);
                Gadget_Number = 3;
                GList.MenuGadgetAppear(Gadget_Number);
            }
        }
        if (SceneManager.GetActiveScene().name == "Level_11")
        {
            lev11 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_12")
        {
            lev12 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_A3")
        {
            // Entering Level_A3 stores FindBL as 1 in PlayerPrefs before any input is handled.
            PlayerPrefs.SetInt("FindBL", 1);
            LevA3 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_02")
        {
            lev02 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_03")
        {
            lev03 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_05")
        {
            lev05 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_06")
        {
            lev06 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_07")
        {
            lev07 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_08")
        {
            lev08 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_09")
        {
            lev09 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_A1")
        {
            levA1 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_A4")
        {
            levA4 = true;
        }
        if (SceneManager.GetActiveScene().name == "Level_A5")
        {
            LevA5 = true;
        }

        // MyScreen is the GUI coordinate size. For example, if MyScreen is (16, 9), the halves are
        // 8 and 4.5.
        Half_Of_Screen_Width = GUISettings.MyScreen.x / 2f;
		Half_Of_Screen_Height = GUISettings.MyScreen.y/2f;
		
		// Assumes GList returns a gadget, menu gadget, event gadget and show gadget for every
		// index below GadgetsCount; each one's name becomes a lookup key for that index.
		for (int i = 0; i < GList.GadgetsCount(); i++) 
		{
			GadgetList[GList.GetGadget(i).name] = i;
			MenuGadgetList[GList.GetMenuGadget(i).name] = i;
			EventGadgetList[GList.GetEventGadget(i).name] = i;
			ShowGadgetList[GList.GetShowGadget(i).name] = i;
		}
        for (int i = 0; i < GList.Switches.Length; i++)
        {
			SwitchesList[GList.GetSwitch(i).name] = i;
        }
	}
    
    /// <summary>
    /// Main tap handler for gameplay. It does nothing while paused. In order, it finishes a gadget
    /// inspection, starts zoom or code entry, handles zoomed-in taps, and finally handles camera or
    /// level moves when the camera is not zoomed.
    /// </summary>
    void OnTapMain (TapGesture gesture)
	{
		if (gesture.Selection != null)
		{
            if(HintArrow.activeSelf)
            {
                HintArrow.SetActive(false);
            }
            
			if (!SetPause)
			{
				// While a gadget is on show, the next tap places it in the menu before the tapped
				// object is examined.
				if (Showing)
				{
					GList.MenuGadgetAppear(Gadget_Number);

                    if (HintArrow.activeSelf)
                    {
                        HintArrow.SetActive(false);
                    }

					if(!FirstGadgetTaken)
					{
						FirstGadgetTaken = true;
					}
                    // TitaniumKey and TitaniumKey1 keep their show object and Back button, and the
                    // camera stays zoomed. Any other gadget is hidden and the camera zooms out 0.1
                    // s later.
                    if (GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey" && GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey1")
                    {
                        GList.ShowGadgetDisappear(Gadget_Number);
                        BackButton.gameObject.SetActive(false);
                        // Invoke calls a method by name after the delay, so UscalingCam must keep
                        // that exact name.
                        Invoke("UscalingCam", 0.1f);
                    }
				}
				
				if (gesture.Selection.tag == "Scale") 
				{
					// Zoom starts only from the unzoomed, unpaused state, and only if no GUI
					// button is still marked as pressed.
					if (!Scaling && !SetPause && !GUIPressed)
					{
						Cam.ScalingCamera = true;
						Cam.ScalePlane = gesture.Selection.transform;
					}
				}
				else if(gesture.Selection.tag == "Code")
				{
					if(!Coding)
					{
						//PauseButton
						PauseButton.SetActive(false);
						Coding = true;
                        BackButton.gameObject.SetActive(false);
                        // The id sent with openDigitCodePanel is "453" in Level_07 and "521" in
                        // every other scene. The result comes back through digitCodeDoneMenu.
                        string id = "521";

                        if (SceneManager.GetActiveScene().name == "Level_07")
                            id = "453";

                        GameObject.Find("GameFunctions").SendMessage("openDigitCodePanel", id);
					}
				}
				
				// Zoomed-in taps: self-opening gadgets, switches, or picking up a scene gadget.
				if( Scaling && !GUIPressed)
				{
					if(gesture.Selection.tag == "SelfOpen")
					{
						// A SelfOpen object must be named after an event gadget registered in
						// Start, because the dictionary indexer has no fallback for an unknown
						// name.
						Gadget_Number = EventGadgetList[gesture.Selection.name] ;
						// The gadget opens only when the camera's current zoom plane sits exactly
						// where that gadget's ScaleCameraPlane is, so a tap from another zoom
						// target does nothing.
						if(Cam.ScalePlane.position == GList.Gadget[Gadget_Number].ScaleCameraPlane.position)
						{
                            GList.SelfOpenGadget(Gadget_Number);
						}
					}
					else if(gesture.Selection.tag == "Switch")
					{
						if (SwitchesList.ContainsKey(gesture.Selection.name))
						{
							SwitchNumber = SwitchesList[gesture.Selection.name];
                            // Level_12 rule: switch 1 cannot be toggled once Gadget_Number is
                            // above 0 while switch 2 is on. For example, with Gadget_Number 2 and
                            // switch 2 on, the tap is ignored; with Gadget_Number 0 it toggles.
                            if (lev12)
                            {
                                if (SwitchNumber == 1)
                                {
                                    if (Gadget_Number > 0)
                                    {
                                        if (GList.Switches[2].SwitchOnOF)
                                        {

                                        }
                                        else
                                        {
                                            GList.SwitchOnOff(SwitchNumber);
                                        }
                                    }
                                    else
                                    {
                                        GList.SwitchOnOff(SwitchNumber);
                                    }

                                }
                                else
                                {
                                    GList.SwitchOnOff(SwitchNumber);
                                }
                            }
							else
                            {
                                GList.SwitchOnOff(SwitchNumber);
                            }
						}
					}
					else if(GadgetList.ContainsKey(gesture.Selection.name))
					{
						Gadget_Number = GadgetList[gesture.Selection.name];
                        AnimPlaying = false;
                        // Index 0 has no predecessor. For index n, the tap counts as blocked only
                        // while gadget n-1 has an animation that is still playing.
                        if (Gadget_Number > 0)
                        {
                            if(GList.Gadget[Gadget_Number - 1].HasAnimation)
                            {
                                if(GList.Gadget[Gadget_Number - 1].GadgetAnimation.isPlaying)
                                {
                                    AnimPlaying = true;
                                }
                                else
                                {
                                    AnimPlaying = false;
                                }
                            }
                        }
                        // Code-tagged objects are handled by the Code branch above and are never
                        // picked up here.
                        if (gesture.Selection.tag != "Code")
                        {
                            // Level_11 does not check the animation. Gadget 2 is shown only once
                            // switch 6 is on, and every other gadget is shown and, unless it is a
                            // TitaniumKey, removed from the scene.
                            if (lev11)
                            {
                                if (Gadget_Number == 2)
                                {
                                    if (GList.Switches[6].SwitchOnOF)
                                    {
                                        GList.ShowGadget(Gadget_Number);
                                    }
                                }
                                else
                                {
                                    GList.ShowGadget(Gadget_Number);
                                    if (gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1")
                                    {
                                        GList.GadgetDisappear(Gadget_Number);
                                    }
                                }
                            }
                            else
                            {
                                if (!AnimPlaying)
                                {
                                    if (HintArrow.activeSelf)
                                    {
                                        HintArrow.SetActive(false);
                                    }
                                    if (gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1")
                                    {
                                        GList.GadgetDisappear(Gadget_Number);
                                    }
                                    GList.ShowGadget(Gadget_Number);
                                }
                            }
                        }
					}
				}
				
				// Camera moves and level changes are allowed only when not zoomed, not entering a
				// code and not showing a gadget.
				if(!Scaling && !Coding && !Showing)
				{
					if(gesture.Selection.tag == "CameraChangePosition")
					{
						Cam.CameraChangePosition();
					}
					if(gesture.Selection.tag == "LevelChanging")
					{
						// After the level change, MovingCamera is turned off on the camera.
						GList.ChangeLevel();
						Cam.MovingCamera = false;
					}
				}
			}
		}
	}

    /// <summary>
    /// Callback from the digit-code panel. A correct code makes the gadget named "Code" current
    /// before the result goes to GList, so a gadget with that name must exist in the map whenever a
    /// correct result can arrive.
    /// </summary>
    public void digitCodeDoneMenu(bool correct)
    {
        if (correct)
        {
            Gadget_Number = GadgetList["Code"];
        }
        
        GList.digitCodeDone(correct);
    }

	/// <summary>
	/// Finger-down handler. It starts a menu-gadget drag or shows a pressed highlight for GUI
	/// buttons and number keys; when the finger lands on nothing, it clears GUIPressed.
	/// </summary>
	void OnFingerDown (FingerDownEvent e)
	{
		if (e.Selection != null)
        {
            if (HintArrow.activeSelf)
            {
                HintArrow.SetActive(false);
            }

            // A drag starts only on a registered menu gadget that is not the menu plane itself,
            // and only when no other drag is active, so a second finger cannot take over.
            if (e.Selection.name != "Menu_Plane" && !MenuDragging && MenuGadgetList.ContainsKey(e.Selection.name))
			{
				MenuDragging = true;
				Gadget_Number = MenuGadgetList[e.Selection.name];
				// ScalePlaneOnOff is called at pickup; OnFingerUp calls it again on every drop
				// path.
				GList.ScalePlaneOnOff(Gadget_Number);
				dragFingerIndex = e.Finger.Index;
				Menu_Gadget_Start_Position = GList.GetMenuGadget(Gadget_Number).position;
			}
            else if(e.Selection.name == "PauseButton")
            {
                GUIPressed = true;
                Vector3 pressedPos = PauseButton.transform.position;
                // The highlight is placed at the button's position, offset 0.5 on z. Pause, Back
                // and Hint buttons all share the single PauseActiveButton.
                pressedPos.z -= 0.5f;
                PauseActiveButton.transform.position = pressedPos;
                PauseActiveButton.SetActive(true);
            }
	        else if (e.Selection.name == "BackButton")
	        {
	            GUIPressed = true;
                Vector3 pressedPos = BackButton.position;
                pressedPos.z -= 0.5f;
                PauseActiveButton.transform.position = pressedPos;
                PauseActiveButton.SetActive(true);
	        }
			else if (e.Selection.name == "HintButton")
	        {
	            GUIPressed = true;
                Vector3 pressedPos = HintButton.transform.position;
                pressedPos.z -= 0.5f;
                PauseActiveButton.transform.position = pressedPos;
                PauseActiveButton.SetActive(true);
			}
			else if(e.Selection.tag == "PauseButtons")
	        {
				Vector3 pressedPos = e.Selection.transform.position;
                pressedPos.z -= 0.5f;
                ActiveButton.transform.position = pressedPos;
                ActiveButton.SetActive(true);
			}
            else if (e.Selection.tag == "Numbers")
            {
                Vector3 pressedPos = e.Selection.transform.position;
                // The offset for number keys is +0.5 on z, the opposite sign of the GUI buttons
                // above.
                pressedPos.z += 0.5f;
                GList.TitaniumActive.transform.position = pressedPos;
                GList.TitaniumActive.SetActive(true);
            }
		}
        else
        {
            GUIPressed = false;
        }
	}
	
	/// <summary>
	/// Moves the dragged menu gadget with the drag finger, converting the touch from screen pixels
	/// to the GUI local space.
	/// </summary>
	void OnDrag (DragGesture gesture)
	{
        if (HintArrow.activeSelf)
        {
            HintArrow.SetActive(false);
        }

		if (gesture.Phase == ContinuousGesturePhase.Updated && MenuDragging && !SetPause )
		{
			if( gesture.Fingers[0].Index == dragFingerIndex)
			{
				Vector3 ScreenCoord = GList.GetMenuGadget(Gadget_Number).localPosition;
				// Pixel position becomes a screen fraction, is scaled to MyScreen, then centred.
				// For example, a 1080-pixel-wide screen, a touch at x = 810 and MyScreen.x = 16
				// give 0.75 * 16 - 8 = 4.
				ScreenCoord.x = (gesture.Position.x/Screen.width) * GUISettings.MyScreen.x - Half_Of_Screen_Width;
				ScreenCoord.y = (gesture.Position.y/Screen.height) * GUISettings.MyScreen.y - Half_Of_Screen_Height;
				GList.GetMenuGadget(Gadget_Number).localPosition = ScreenCoord;
			}
		}
	}
	
	/// <summary>
	/// Finger-up handler. It hides press highlights, then ends a menu drag by raycasting from the
	/// release point to decide where the gadget was dropped.
	/// </summary>
	void OnFingerUp (FingerUpEvent e)
	{
        // Only one of the two button highlights is hidden per release, and PauseActiveButton takes
        // precedence.
        if (PauseActiveButton.activeSelf == true)
        {
            PauseActiveButton.SetActive(false);
        }
        else if (ActiveButton.activeSelf == true)
        {
            ActiveButton.SetActive(false);
        }
        if(GList.HasTitaniumActive)
        {
            if (GList.TitaniumActive.activeSelf == true)
            {
                GList.TitaniumActive.SetActive(false);
            }
        }
		if (e.Finger.Index == dragFingerIndex && MenuDragging && !SetPause)
		{
            if (MenuDragging && e.Finger.Index == dragFingerIndex)
            {
                MenuDragging = false;

                // The ray runs from the release point through the main camera up to 1000 units.
                // The first collider hit decides the drop.
                Ray ray = Camera.main.ScreenPointToRay(new Vector3(e.Position.x, e.Position.y, 0f));
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000f))
                {
                    // Dropping onto this gadget's event target uses the gadget up. In Level_11,
                    // gadget 1 is accepted only once switch 6 is on; otherwise it returns to its
                    // start position.
                    if (hit.transform == GList.GetEventGadget(Gadget_Number))
                    {
                        if (lev11)
                        {
                            if (Gadget_Number == 1)
                            {
                                if (GList.Switches[6].SwitchOnOF)
                                {
                                    GList.MenuGadgetDisappear(Gadget_Number);
                                    GList.ScalePlaneOnOff(Gadget_Number);
                                }
                                else
                                {
                                    GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
                                }
                            }
                            else
                            {
                                GList.MenuGadgetDisappear(Gadget_Number);
                                GList.ScalePlaneOnOff(Gadget_Number);
                            }

                        }
                        else
                        {
                            GList.MenuGadgetDisappear(Gadget_Number);
                            GList.ScalePlaneOnOff(Gadget_Number);
                        }
                    }
                    else if (hit.transform == GList.GetAlternativeEventGadget(Gadget_Number))
                    {
                        GList.AlternativeEventRun(Gadget_Number);
                        LevelName = "Level_A3";
                        Invoke("LoadLevel", 1f);
                    }
                    else
                    {
                        GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
                    }

                    // Every path that hit a collider calls ScalePlaneOnOff here, and a miss does
                    // the same below.
                    GList.ScalePlaneOnOff(Gadget_Number);
                }
                else
                {
                    GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
                    GList.ScalePlaneOnOff(Gadget_Number);
                }
            }
		}
	}
	
	/// <summary>
	/// Secondary tap handler for GUI controls. The titanium menu branch (number keys and level
	/// buttons) runs first, then the Pause, Back, Hint and code-text buttons while unpaused, or the
	/// pause-menu buttons while paused.
	/// </summary>
	void OnTap (TapGesture gesture)
	{
		if (gesture.Selection != null)
		{
            if (HintArrow.activeSelf)
            {
                HintArrow.SetActive(false);
            }

            if (SetTitan)
            {
                if (gesture.Selection.name == "PauseButton")
                {
                    // Pause clears SetTitan and sets SetPause, so the same tap then skips the
                    // unpaused branch and falls through the pause-menu switch with no matching
                    // case.
                    Pause();
                }
                if (gesture.Selection.tag == "Numbers")
                {
                    switch (gesture.Selection.name)
                    {
                        case "C":
                            GList.Titaniumtext.text = string.Empty;
                            CodeCount = 0;
                            break;
                        case "Off":
                            TitaniumOff();
                            break;
                        // CodeCount is incremented before the check, so only presses 1 to 4 append
                        // a digit. Further presses are ignored until C or TitaniumOff resets the
                        // count.
                        default:
                            GUIPressed = true;
                            CodeCount++;
                            if (CodeCount < 5)
                            {
                                GList.Titaniumtext.text = GList.Titaniumtext.text + gesture.Selection.name;
                                // The typed text is compared with the current entry of
                                // TitaniumCode after every digit. On a match, CodeNumber moves on,
                                // so the next entry is checked against the following code, and the
                                // current gadget is removed from the scene and the menu.
                                if (GList.Titaniumtext.text == GList.TitaniumCode[CodeNumber])
                                {
                                    GList.Titaniumtext.text = "Right !";
                                    // "Right !" stays visible for 0.5 s until TitaniumOff clears
                                    // the text and the entry state.
                                    Invoke("TitaniumOff", 0.5f);
                                    CodeNumber ++;
                                    GList.GadgetDisappear(Gadget_Number);
                                    GList.MenuGadgetDisappear(Gadget_Number);
                                    
                                }
                            }
                            break;
                    }
                }
                // Level buttons in the titanium menu. Each one hides the pause button, shows the
                // loading object, stores LevelName and loads it one second later; Level4 and
                // Level5 also write progress values to PlayerPrefs first.
                switch (gesture.Selection.name)
                {
                    case "Level1":
                        LevelName = "Level_A1";
                        PauseButton.SetActive(false);
                        GList.TitaniumLoad.SetActive(true);
                        GList.TitaniumMenu.SetActive(false);

                        Invoke("LoadLevel", 1f);
                        break;
                    case "Level2":
                        LevelName = "Level_A2";
                        PauseButton.SetActive(false);
                        GList.TitaniumLoad.SetActive(true);
                        GList.TitaniumMenu.SetActive(false);

                        Invoke("LoadLevel", 1f);
                        break;
                    case "Level3":
                        LevelName = "Level_A3";
                        PauseButton.SetActive(false);
                        GList.TitaniumLoad.SetActive(true);
                        GList.TitaniumMenu.SetActive(false);

                        Invoke("LoadLevel", 1f);
                        break;
                    case "Level4":
                        LevelName = "Level_A4";
                        PauseButton.SetActive(false);
                        GList.TitaniumLoad.SetActive(true);
                        GList.TitaniumMenu.SetActive(false);

                        PlayerPrefs.SetInt("OpenedLevel", 15);

                        Invoke("LoadLevel", 1f);
                        break;
                    case "Level5":
                        LevelName = "Level_A5";
                        PauseButton.SetActive(false);
                        GList.TitaniumLoad.SetActive(true);
                        GList.TitaniumMenu.SetActive(false);

                        PlayerPrefs.SetInt("OpenedLevel", 16);
                        PlayerPrefs.SetInt("BreackLevels", 1);

                        Invoke("LoadLevel", 1f);
                        break;
                    default:
                        break;
                }
            }
			if (!SetPause)
			{
                if (gesture.Selection.name == "PauseButton")
				{
					Pause();
				}
				if (gesture.Selection.name == "BackButton")
				{
					// Back zooms the camera out by setting UscalingCamera, the same flag
					// UscalingCam sets after a delay.
					Cam.UscalingCamera = true;
                    BackButton.gameObject.SetActive(false);
                    if (HintArrow.activeSelf)
                    {
                        HintArrow.SetActive(false);
                    }

                }
				if (gesture.Selection.name == "HintButton" && !Scaling && !SetPause && !SetTitan)
				{
					// Hints are requested only when not zoomed and not in titanium mode, by
					// sending helperClicked with "old" to the object named Hints.
					GameObject.Find("Hints").SendMessage("helperClicked", "old");
				}
                if (gesture.Selection.tag == "Code")
                {
                    switch (gesture.Selection.name)
                    {
                        case "CodeText1":
                            GList.Coding(0);
                            break;
                        case "CodeText2":
                            GList.Coding(1);
                            break;
                        case "CodeText3":
                            GList.Coding(2);
                            break;
                        default:
                            break;
                    }
                }
			}
			else if(SetPause)
			{
				// Buttons on the pause menu. Only names matching a case do anything.
				switch(gesture.Selection.name)
				{
					case "PauseToMainMenuButton":
						SceneManager.LoadScene("main");
						SetPause = false;
					break;
					case "ResumeButton":
						PauseObject.SetActive(false);
						PauseButton.SetActive(true);
						SetPause = false;
						Cam.MovingCamera = true;
						// On resume, HintButton comes back only when not zoomed, and BackButton
						// only when zoomed, because the two buttons are exclusive.
						if(!Scaling)
						{
							HintButton.SetActive(true);
						}
						if(Scaling)
						{
							BackButton.gameObject.SetActive(true);
						}
					break;
					case "SoundOffButton":
						// The label text is the only record of the sound state: "sound:off"
						// switches audio on, and any other text switches it off.
						if(SoundText.text == "sound:off")
						{
							SoundText.text = "sound:on";
							AudioListener.volume = 1f;
						}
						else
						{
							SoundText.text = "sound:off";
							AudioListener.volume = 0f;
						}
					break;
					case "RestartButton":
						// Restart reloads the active scene by its build index.
						SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
					break;
				}
			}
		}
	}

    /// <summary>
    /// Callback for a door code result. A correct code closes the titanium menu after 0.5 s and
    /// removes the current gadget from the scene and the menu; a wrong one closes it at once.
    /// </summary>
    public void codeFromDoorDone(bool correct)
    {
        if (correct)
        {
            Invoke("TitaniumOff", 0.5f);
            GList.GadgetDisappear(Gadget_Number);
            GList.MenuGadgetDisappear(Gadget_Number);
        }
        else
        {
            TitaniumOff();
        }
    }

	/// <summary>
	/// Places the hint arrow over the next target: gadget 0 before anything is taken, otherwise
	/// gadget Gadget_Number + 1 with per-level overrides. It then converts the world point to GUI
	/// coordinates through the viewport.
	/// </summary>
	public void ShowHint()
	{ 
        Vector3 HintArowPos;
        Vector3 ScreenPos;
        
		if(!FirstGadgetTaken)
		{
			HintArowPos = GList.Gadget[0].Gadget.position;
			HintArowPos.y += 0.2f;
            // In Level_A5 and Level_A3, the first hint points at gadget 1 instead of gadget 0,
            // with the y offset applied below it.
            if(LevA5)
            {
                HintArowPos = GList.Gadget[1].Gadget.position;
                HintArowPos.y -= 99.8f;
            }
            if(LevA3)
            {
                HintArowPos = GList.Gadget[1].Gadget.position;
                HintArowPos.y -= 99.8f;
            }
            print(HintArowPos);
            ScreenPos = Camera.main.WorldToViewportPoint(HintArowPos);
		}
		else
		{
			// Bounds guard: the last gadget has no successor, so the origin is used before the
			// level offsets are added.
			if(Gadget_Number < GList.Gadget.Length - 1)
			{
				HintArowPos = GList.Gadget[Gadget_Number + 1].Gadget.position;
			}
			else
			{
                HintArowPos = new Vector3(0f, 0f, 0f);
			}
            
            // Per-level branches either move the point to a switch, a scale plane or another
            // gadget, or shift its y by the offset given for that case. The branch is chosen from
            // Gadget_Number, switch states and the current y of scene objects.
            if (lev05)
            {
                if (Gadget_Number == 0 || Gadget_Number == 1)
                {
                    HintArowPos.y -= 99.2f;
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (lev03)
            {
                if (Gadget_Number == 1)
                {
                    HintArowPos.y += 0.2f;
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (lev06)
            {
                if (Gadget_Number == 0)
                {
                    if (GList.Gadget[1].Gadget.position.y > 100f)
                    {
                        HintArowPos = GList.AlternativeScalePlane.position;
                    }
                    else
                    {
                        HintArowPos = GList.Gadget[1].Gadget.position;
                        HintArowPos.y += 0.21f;
                    }

                }
                else if (Gadget_Number == 1)
                {
                    if (GList.Gadget[2].Gadget.position.y < 90f)
                    {
                        HintArowPos = GList.Gadget[2].Gadget.position;
                        HintArowPos.y += 0.2f;
                    }
                    else
                    {
                        HintArowPos.y -= 99.8f;
                    }
                }
                else if (Gadget_Number == 3)
                {
                    HintArowPos.y += 0.1f;
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (lev08)
            {
                if (Gadget_Number == 0)
                {
                    HintArowPos.y += 0.1f;
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (lev07)
            {
                if (Gadget_Number == 1)
                {
                    HintArowPos.y -= 2633.5f;
                }
                else if (Gadget_Number == 2)
                {
                    if (GList.Gadget[2].Gadget_After_Event.position.y > 100f)
                    {
                        HintArowPos = GList.AlternativeScalePlane.position;
                    }
                    else
                    {
                        HintArowPos = GList.MoreScalePlane.position;
                    }
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (lev11)
            {
                if (Gadget_Number == 0 || Gadget_Number == 1)
                {
                    if (!GList.Switches[6].SwitchOnOF)
                    {
                        HintArowPos = GList.Switches[6].Switch.position;
                        HintArowPos.y += 0.2f;
                    }
                    else
                    {
                        if (Gadget_Number == 0)
                        {
                            if (GList.Gadget[0].Gadget_After_Event.position.y > 99f)
                            {
                                HintArowPos = GList.TitaniumLoad.transform.position;
                            }
                            else
                            {
                                HintArowPos = GList.Gadget[1].Gadget.position;
                                HintArowPos.y += 0.4f;
                            }
                        }
                        else if (Gadget_Number == 1)
                        {
                            if (GList.Gadget[1].Gadget_After_Event.position.y < 100f)
                            {
                                HintArowPos = GList.Gadget[2].Gadget.position;
                                HintArowPos.y += 0.2f;
                            }
                            else
                            {
                                HintArowPos.y -= 99.8f;
                            }
                        }
                    }
                }
                else if (Gadget_Number == 2)
                {
                    if (GList.Switches[6].SwitchOnOF && !GList.Switches[4].SwitchOnOF)
                    {
                        if (GList.Gadget[3].Gadget.position.y < 100f)
                        {
                            HintArowPos = GList.Switches[4].Switch.position;
                            HintArowPos.y += 0.2f;
                        }
                        else
                        {
                            HintArowPos.y -= 99.8f;
                        }
                    }
                    else
                    {
                        HintArowPos.y -= 99.8f;
                    }
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (lev12)
            {
                if (Gadget_Number == 1)
                {
                    if (GList.Gadget[1].Gadget_After_Event.position.y > 100f)
                    {
                        HintArowPos = GList.Gadget[1].Event_Gadget.position;
                        HintArowPos.y += 0.4f;
                    }
                    else
                    {
                        if (!GList.Switches[1].SwitchOnOF)
                        {
                            HintArowPos = GList.Switches[1].Switch.position;
                            HintArowPos.y += 0.4f;
                        }
                        else
                        {
                            HintArowPos = GList.Gadget[2].Gadget.position;
                            HintArowPos.y += 100.5f;
                        }
                    }
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (levA1)
            {
                if (Gadget_Number == 1)
                {
                    HintArowPos = GList.Gadget[2].Gadget.position;
                    HintArowPos.y += 0.1f;
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (LevA3)
            {
                if (Gadget_Number == 2)
                {
                    if (GList.Gadget[2].Gadget_After_Event.position.y > 100f)
                    {
                        HintArowPos = GList.Gadget[2].Event_Gadget.position;
                        HintArowPos.y += 0.2f;
                    }
                    else
                    {
                        HintArowPos.y -= 99.8f;
                    }
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (levA4)
            {
                if (Gadget_Number == 0)
                {
                    if (GList.Gadget[1].Gadget.position.y < 100f)
                    {
                        HintArowPos = GList.Gadget[1].Gadget.position;
                        HintArowPos.y += 0.2f;
                    }
                    else
                    {
                        HintArowPos.y -= 99.8f;
                    }
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }
            }
            else if (LevA5)
            {
                if (GList.Gadget[5].Gadget.position.y < 1.5f)
                {
                    HintArowPos.y += 0.2f;
                }
                else
                {
                    HintArowPos.y -= 99.8f;
                }

            }
            else
            {
                HintArowPos.y -= 99.8f;
            }
            print("Gadget position " + HintArowPos);
			ScreenPos = Camera.main.WorldToViewportPoint(HintArowPos);
		
		}
        // Viewport coordinates run from 0 to 1. For example, a viewport x of 0.5 with MyScreen.x
        // 16 gives 0.5 * 16 - 8 = 0, the centre of the GUI space.
        Vector3 Arrow2D = Vector3.one;
        Arrow2D.x = ScreenPos.x * GUISettings.MyScreen.x - GUISettings.MyScreen.x / 2f;
        Arrow2D.y = ScreenPos.y * GUISettings.MyScreen.y - GUISettings.MyScreen.y / 2f;
        HA.transform.localPosition = Arrow2D;
        HintArrow.transform.parent = HA.transform;
        HintArrow.SetActive(true);
        // Showing the arrow clears the camera's hint and showhint flags.
        Cam.hint = false;
        Cam.showhint = false;
    }
	/// <summary>
	/// Target of the delayed Invoke in OnTapMain; it starts the camera zoom-out.
	/// </summary>
	void UscalingCam()
	{
		Cam.UscalingCamera = true;
	}
	
	/// <summary>
	/// Enters the pause state. It closes the titanium menu if present, swaps the pause button for
	/// the pause panel, hides the hint button and leaves titanium mode.
	/// </summary>
	void Pause ()
	{
        if (GList.HasHitanium)
        {
            if (GList.TitaniumMenu.activeSelf == true)
            {
                GList.TitaniumMenu.SetActive(false);
            }
        }
        PauseButton.SetActive(false);
		PauseObject.SetActive(true);
		HintButton.SetActive(false);
		SetPause = true;

        if (SetTitan)
        {
            SetTitan = false;
        }
	}
	
	/// <summary>
	/// Loads whatever LevelName holds when the delayed call fires.
	/// </summary>
	void LoadLevel ()
	{
        SceneManager.LoadScene(LevelName);
	}

    /// <summary>
    /// Closes the titanium code menu and resets its entry state. Clearing Showing and SetTitan
    /// returns tap handling to normal, and the Back button is shown again.
    /// </summary>
    private void TitaniumOff()
    {
        GList.GadgetName.gameObject.SetActive(false);
        GList.TitaniumMenu.SetActive(false);
        GList.Titaniumtext.text = string.Empty;
        CodeCount = 0;
        SetTitan = false;
        Showing = false;
        BackButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Chooses the camera's zoom plane for a hint and starts the zoom with Cam.hint set. Before the
    /// first gadget is taken it uses FirstGadgetPlane; otherwise it uses the current gadget's
    /// plane, except where a level branch picks another plane from Gadget_Number, switches or
    /// object heights.
    /// </summary>
    void tsShowHint()
    {
        if(FirstGadgetTaken)
        {
            if (lev02)
            {
                if (Gadget_Number == 4)
                {
                    Cam.ScalePlane = GList.AlternativeScalePlane;
                }
                else
                {
                    Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                }
            }
            else if (lev03)
            {
                if(Gadget_Number == 2)
                {
                    if(GList.Gadget[2].Gadget_After_Event.position.y < 100f)
                    {
                        Cam.ScalePlane = GList.AlternativeScalePlane;
                    }
                    else
                    {
                        Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                    }
                }
                else
                {
                    Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                }
            }
            else if (lev07)
            {
                if (Gadget_Number == 2)
                {
                    if (GList.Gadget[2].Gadget_After_Event.position.y > 100f)
                    {
                        Cam.ScalePlane = GList.Gadget[2].ScaleCameraPlane;
                    }
                    else
                    {
                        Cam.ScalePlane = GList.Gadget[3].ScaleCameraPlane;
                    }
                }
                else
                {
                    Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                }
            }
            else if (lev09)
            {
                if(Gadget_Number == 0)
                {
                    Cam.ScalePlane = GList.AlternativeScalePlane;
                }
                else
                {
                    Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                }
            }
            else if (lev11)
            {
                if (Gadget_Number == 0)
                {
                    if (!GList.Switches[6].SwitchOnOF)
                    {
                        Cam.ScalePlane = GList.AlternativeScalePlane;
                    }
                    else
                    {
                        if (GList.Gadget[0].Gadget_After_Event.position.y < 99f)
                        {
                            Cam.ScalePlane = GList.MoreScalePlane;
                        }
                        else
                        {
                            Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                        }
                    }
                }
                else if (Gadget_Number == 1)
                {
                    if (GList.Switches[6].SwitchOnOF)
                    {

                        if (GList.Gadget[1].Gadget_After_Event.position.y < 100f)
                        {
                            Cam.ScalePlane = GList.OneMoreScalePlane;
                        }
                        else
                        {
                            Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                        }
                    }
                    else
                    {
                        Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                    }
                }
                else if (Gadget_Number == 2)
                {
                    if (GList.Switches[6].SwitchOnOF)
                    {
                        if (GList.Gadget[3].Gadget.position.y > 100f)
                        {
                            Cam.ScalePlane = GList.SecondMoreScalePlane;
                        }
                        else
                        {
                            if (GList.Switches[4].SwitchOnOF)
                            {
                                Cam.ScalePlane = GList.Gadget[3].ScaleCameraPlane;
                            }
                            else
                            {
                                Cam.ScalePlane = GList.AlternativeScalePlane;
                            }
                        }

                    }
                    else
                    {
                        Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                    }
                }
                else
                {
                    Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                }
            }
            else if (levA1)
            {
                // In Level_A1, gadget 1 uses the alternative plane only while the camera's
                // FirstPos is false.
                if(!Cam.FirstPos)
                {
                    if (Gadget_Number == 1)
                    {
                        Cam.ScalePlane = GList.AlternativeScalePlane;
                    }
                    else
                    {
                        Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                    }
                }
                else
                {
                    Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                }
            }
            else if (LevA3)
            {
                if (Gadget_Number == 2)
                {
                    if (GList.Gadget[3].Gadget.position.y < 100f)
                    {
                        Cam.ScalePlane = GList.AlternativeScalePlane;
                    }
                    else
                    {
                        Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                    }
                }
                else
                {
                    Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                }
            }
            else if (levA4)
            {
                if (Gadget_Number == 0)
                {
                    if (GList.Gadget[1].Gadget.position.y > 90f)
                    {
                        Cam.ScalePlane = GList.AlternativeScalePlane;
                    }
                    else
                    {
                        Cam.ScalePlane = GList.MoreScalePlane;
                    }
                }
                else
                {
                    Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                }
            }
            else if (LevA5)
            {
                if (Gadget_Number == 4)
                {
                    if (GList.Gadget[5].Gadget.position.y > 1.5f)
                    {
                        Cam.ScalePlane = GList.AlternativeScalePlane;
                    }
                    else
                    {
                        Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                    }
                }
                else
                {
                    Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
                }
            }
            else
            {
                Cam.ScalePlane = GList.Gadget[Gadget_Number].ScaleCameraPlane;
            }
        }
        else
        {
            Cam.ScalePlane = GList.FirstGadgetPlane;
        }
        // The zoom is started after the plane is chosen, so the camera always zooms toward the
        // plane assigned above.
        Cam.ScalingCamera = true;
        Cam.hint = true;
    }
}
