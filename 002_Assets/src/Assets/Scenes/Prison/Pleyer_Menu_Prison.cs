/*
 * Routes the player's touches in the prison scene to the gadget list (GList), the camera mover
 * (Cam) and the pause, map and keypad panels, using each touched object's name and tag. Start
 * restores saved progress from PlayerPrefs and builds name-to-index dictionaries, which the
 * gesture handlers then use to turn a touched object into a gadget, switch, code bar or viewpoint
 * index. Gadget_Number holds the current puzzle step and is shared by the pickup, hint, map and
 * teleport code. Typed password characters arrive through InputFieldEventHolder and are shown slot
 * by slot with colour feedback. Flags such as SetPause, Scaling, Showing and GUIPressed decide
 * which branch of each handler may run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scaling and Showing are public and only read here (this class only clears Showing), so whatever
/// sets them decides when gadget pickup and gadget dismissal taps are active.
/// </summary>
public class Pleyer_Menu_Prison : MonoBehaviour
{
  public Camera_Move_Prison Cam;
  public GadgetsList_Prison GList;
  public Transform Menu_Plane;
  public GameObject PauseButton;
  public GameObject PauseObject;
  public GameObject PauseActiveButton;
  public Transform ResumeButton;
  public Transform MainMenuButton;
  public Transform RestartButton;
  public Transform SounOffButton;
  public GameObject ActiveButton;
  public GameObject HintButton;
  public Transform BackButton;
  /// <summary>
  /// World position of the menu gadget when its drag began; OnFingerUp snaps the gadget back here
  /// whenever the drop does not use it.
  /// </summary>
  private Vector3 Menu_Gadget_Start_Position;
  /// <summary>
  /// Half of the GUISettings virtual screen size, subtracted in OnDrag so that drag coordinates are
  /// centred on the menu plane.
  /// </summary>
  private float Half_Of_Screen_Width;
  private float Half_Of_Screen_Height;
  public TextMesh SoundText;
  /// <summary>
  /// Index of the current gadget, saved under "Gadget_number"; it also indexes GList.Gadget,
  /// MapEvents, MapGadgets and MapEventsNames, so it must stay within all of them.
  /// </summary>
  public int Gadget_Number = 0;
  /// <summary>
  /// These four dictionaries map the names of the scene, menu, event and show objects of each
  /// gadget to the same gadget index.
  /// </summary>
  private Dictionary<string, int> GadgetList = new Dictionary<string, int>();
  private Dictionary<string, int> MenuGadgetList = new Dictionary<string, int>();
  private Dictionary<string, int> EventGadgetList = new Dictionary<string, int>();
  private Dictionary<string, int> ShowGadgetList = new Dictionary<string, int>();
  private Dictionary<string, int> SwitchesList = new Dictionary<string, int>();
  public int SwitchNumber;
  public GameObject[] ArrOfArrows;
  /// <summary>
  /// Camera points with the same indexing as ArrOfArrows; arownumber is the current viewpoint, and
  /// its arrow stays hidden while the player stands there.
  /// </summary>
  public Vector3[] ArrPointofChangaPosition;
  public int arownumber;
  Dictionary<string, int> ArowList = new Dictionary<string, int>();
  public string stringToEdit;
  public bool Coding;
  /// <summary>
  /// Index of the finger that started a menu drag; drag and release events from any other finger
  /// are ignored.
  /// </summary>
  private int dragFingerIndex;
  private int dragFinger;
  private int currentarownumber;
  public bool FirstGadgetTaken;
  public bool MenuDragging;
  public bool SetPause;
  public bool SetTitan;
  public bool Scaling;
  public bool Showing;
  /// <summary>
  /// Set when a finger goes down on the pause, back or hint button, or by keypad taps, and cleared
  /// when a finger goes down on nothing; while set, the scene branches of OnTapMain are skipped.
  /// </summary>
  public bool GUIPressed;
  public bool GUIStringOn;
  private string Password;

  /// <summary>
  /// One text slot per typed character; UIHolder writes up to index 7, so at least eight slots are
  /// expected.
  /// </summary>
  public TextMesh[] PasswordTexts;
  /// <summary>
  /// Feedback materials: index 0 marks a letter not in Password, 1 a letter found elsewhere in it,
  /// 2 a letter at its correct position.
  /// </summary>
  public Material[] ArrMaterial;
  public GUISkin MyScin;
  public Font MyFont;

  public GameObject Map;
  public GameObject[] MapGadgets;
  public GameObject[] MapEvents;
  public GameObject MapCodeBar;
  public GameObject[] MapPlayerPositions;
  public GameObject MapArrow;
  public GameObject MapPassword;
  public TextMesh MapNeedToFind;
  /// <summary>
  /// Objective text for each gadget index, shown on the map while that gadget is still unused.
  /// </summary>
  private string[] MapEventsNames;
  public bool CodeBarsOpen;
  public bool PassworBrocken;
  /// <summary>
  /// Viewpoint index chosen by CamChangePosition and used to index ArrPointofChangaPosition and
  /// ArrOfArrows.
  /// </summary>
  private int GothereNum;
  private Dictionary<string, int> BarList = new Dictionary<string, int>();
  private string LevelName;

  /// <summary>
  /// Raised with the new GUIStringOn value so a listener can show or hide the input field.
  /// </summary>
  public static event UnityAction<bool> OnOffInputFieldEvent;
  /// <summary>
  /// Subscribes only while enabled; OnDisable removes the handler again so a disabled menu gets no
  /// symbols.
  /// </summary>
  private void OnEnable()
  {
    InputFieldEventHolder.InputSymbolEvent += UIHolder;
  }

  private void OnDisable()
  {
    InputFieldEventHolder.InputSymbolEvent -= UIHolder;
  }

  // Use this for initialization
  void Start()
  {
    // A missing "FirstTaken" key means a first visit, so the intro hint is requested. If there is
    // no "Hints" object, Find returns null and SendMessage throws; the catch prints the error so
    // Start carries on.
    if (PlayerPrefs.HasKey("FirstTaken"))
      FirstGadgetTaken = true;
    else
    {
      try
      {
        GameObject.Find("Hints").SendMessage("prisonIntro");
      }
      catch (Exception e)
      {
        print(e.Message);
      }
    }
    // GetInt returns 0 for a missing key, so a fresh game starts at gadget 0.
    Gadget_Number = PlayerPrefs.GetInt("Gadget_number");
    if (PlayerPrefs.HasKey("FirstTaken"))
    {
      FirstGadgetTaken = true;
    }

    // "Used" is created only if absent, so a saved value survives a reload.
    if (!PlayerPrefs.HasKey("Used"))
    {
      PlayerPrefs.SetInt("Used", 0);
    }
    // GList restores its own saved state before its objects are registered below.
    GList.ReadPlayerPrefs();

    Password = "escape3d";
    // Viewpoint 12 is the starting point and also the fallback target of CamChangePosition; its
    // arrow is hidden because the player starts there.
    arownumber = 12;
    ArrOfArrows[12].SetActive(false);
    PlayerPrefs.SetInt("PrisonIsNotNew", 1);
    // Indexed by Gadget_Number; entry 15 is empty, so the map shows blank text for that gadget
    // while it is unused.
    MapEventsNames = new string[]
    {
      "Use the magnet to find a key","use the key to open some door","use the cheese to find a mouse",
      "use the nail to open some door","use the key to open some door","use the lockpick to open some door",
      "wet the paper","use the wet paper to clean something","use the card to open some doors",
      "Sharp the weight plate, using the stone","Need to cut something","use screwdriwer to unscrew something",
      " dig something ","Connect contacts with wires","Connect contacts with wires",String.Empty,"use the rope to climb up"
    };

    // Arrow names become keys; a duplicate name overwrites the earlier entry, so the last index
    // wins.
    for (int i = 0; i < ArrOfArrows.Length; ++i)
    {
      ArowList[GetArow(i).name] = i;
    }
    Half_Of_Screen_Width = GUISettings.MyScreen.x / 2;
    Half_Of_Screen_Height = GUISettings.MyScreen.y / 2;
    // Every gadget index is registered under the names of its four objects; the handlers look up
    // taps and drags by these names.
    for (int i = 0; i < GList.GadgetsCount(); ++i)
    {
      GadgetList[GList.GetGadget(i).name] = i;
      MenuGadgetList[GList.GetMenuGadget(i).name] = i;
      EventGadgetList[GList.GetEventGadget(i).name] = i;
      ShowGadgetList[GList.GetShowGadget(i).name] = i;
    }

    for (int i = 0; i < GList.Switches.Length; ++i)
    {
      SwitchesList[GList.GetSwitch(i).name] = i;
    }
    for (int i = 0; i < GList.CodeBars.Length; ++i)
    {
      BarList[GList.GetCodeBars(i).name] = i;
    }
  }

  /// <summary>
  /// Receives the whole current input on each change. An empty string blanks every slot. Otherwise
  /// each character is written to its slot and coloured: with Password "abc" and input "ca", 'c'
  /// gets material 1 (present, but Password[0] is 'a'), and 'a' also gets 1 because Password[1] is
  /// 'b'. The input must be no longer than Password and the slot array, since both are indexed by
  /// position.
  /// </summary>
  private void UIHolder(string _str)
  {
    int _length = _str.Length;
    if (_str == string.Empty)
    {
      for (int i = 0; i < PasswordTexts.Length; ++i)
        PasswordTexts[i].text = String.Empty;
      return;
    }
    if (_str.Length > 0)
    {
      for (int i = 0; i < _length; ++i)
      {
        string text = _str[i].ToString();
        PasswordTexts[i].text = text;
        if (Password.Contains(text))
        {
          PasswordTexts[i].GetComponent<Renderer>().material = ArrMaterial[1];
        }
        else
          PasswordTexts[i].GetComponent<Renderer>().material = ArrMaterial[0];

        if (Password[i].ToString() == text)
        {
          PasswordTexts[i].GetComponent<Renderer>().material = ArrMaterial[2];
        }
      }
      // Slots after the last typed character are blanked up to slot 7, so deleting a character
      // clears its old slot.
      if (_length < 8)
      {
        for (int i = _length; i < 8; ++i)
          PasswordTexts[i].text = String.Empty;
      }
    }
    // Only an exact match closes the field and tells GList the password was entered.
    if (_str == Password)
    {
      GUIStringOn = false;
      OnOffInputField();
      GList.PasswordEnter();
    }
  }

  /// <summary>
  /// The null check is needed because the event is null when nothing has subscribed.
  /// </summary>
  private void OnOffInputField()
  {
    if (OnOffInputFieldEvent != null)
      OnOffInputFieldEvent(GUIStringOn);
    if (GUIStringOn == false)
    {
      for (int i = 0; i < PasswordTexts.Length; ++i)
        PasswordTexts[i].text = String.Empty;
    }
  }
  public GameObject GetArow(int ID)
  {
    return ArrOfArrows[ID];
  }
  /// <summary>
  /// Handles taps on scene objects while not paused. It runs these steps in order: toggle the input
  /// field, code bars and switches, dismissing a shown gadget, starting a zoom, picking up a gadget
  /// while zoomed, and changing viewpoint.
  /// </summary>
  private void OnTapMain(TapGesture gesture)
  {
    if (gesture.Selection != null)
    {
      string _tag = gesture.Selection.tag;

      if (!SetPause)
      {
        // Tapping the monitor opens the input field; any other tap closes it if it is open.
        if (!GUIPressed && gesture.Selection.name == "MonitorInsertCode")
        {
          GUIStringOn = true;
          OnOffInputField();

        }
        else if (GUIStringOn)
        {
          GUIStringOn = false;
          OnOffInputField();
        }
        if (_tag == "CodeBars")
        {
          // Objects tagged CodeBars are looked up in BarList without a ContainsKey check, so each
          // of them must be registered there.
          GList.CodeBarsCoding(BarList[gesture.Selection.name]);
        }
        else if (_tag == "Switch" || _tag == "Pillow")
        {
          if (SwitchesList.ContainsKey(gesture.Selection.name))
          {
            SwitchNumber = SwitchesList[gesture.Selection.name];
            GList.SwitchOnOff(SwitchNumber);
          }
        }

        // A tap while a gadget is shown sends it back to the menu and resets "Used". The titanium
        // keys stay on show, while every other gadget is hidden and the camera zooms out after 0.1
        // s.
        if (Showing)
        {
          GList.MenuGadgetAppear(Gadget_Number);
          PlayerPrefs.SetInt("Used", 0);
          if (GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey" && GList.Gadget[Gadget_Number].Gadget.name != "TitaniumKey1")
          {
            GList.ShowGadgetDisappear(Gadget_Number);
            BackButton.gameObject.SetActive(false);
            Invoke("UscalingCam", 0.1f);
          }
        }
        // Tapping a "Scale" object starts the camera zoom onto that object's transform.
        if (!GUIPressed)
          if (_tag == "Scale" && !Scaling && !SetPause && !GUIPressed)
          {
            Cam.ScalingCamera = true;
            Cam.ScalePlane = gesture.Selection.transform;
          }

        if (Scaling && !GUIPressed)
        {
          if (GadgetList.ContainsKey(gesture.Selection.name))
          {
            bool Power = false;
            // Moving from gadget 14 to 15 is not saved: Gadget_Number becomes 15, but
            // "Gadget_number" stays 14 in PlayerPrefs.
            if (Gadget_Number == 14 && GadgetList[gesture.Selection.name] == 15)
              Power = true;
            Gadget_Number = GadgetList[gesture.Selection.name];
            if (Power == false)
              PlayerPrefs.SetInt("Gadget_number", Gadget_Number);
            if (FirstGadgetTaken == false)
            {
              FirstGadgetTaken = true;
              PlayerPrefs.SetInt("FirstTaken", 1);
            }

            // Checks the previous gadget's animation; while it plays, the tapped gadget is
            // selected but not hidden or shown.
            AnimPlaying = false;
            if (Gadget_Number > 0)
            {
              if (GList.Gadget[Gadget_Number - 1].HasAnimation == true)
              {
                AnimPlaying = GList.Gadget[Gadget_Number - 1].GadgetAnimation.isPlaying;
              }
            }
            // Objects tagged "Code" only change Gadget_Number. The titanium keys are shown without
            // being removed from the scene.
            if (!_tag.Equals("Code") && AnimPlaying == false)
            {
              if (gesture.Selection.name != "TitaniumKey" && gesture.Selection.name != "TitaniumKey1")
                GList.GadgetDisappear(Gadget_Number);
              GList.ShowGadget(Gadget_Number);
            }
          }

        }
        // Changing viewpoint shows the old viewpoint's arrow again, hides the new one and moves
        // the pivot to the stored point before the camera moves.
        if (!Scaling && !Coding && !Showing && !GUIPressed)
          if (_tag == "CameraChangePosition")
          {
            currentarownumber = arownumber;
            arownumber = ArowList[gesture.Selection.name];
            ArrOfArrows[arownumber].SetActive(false);
            ArrOfArrows[currentarownumber].SetActive(true);
            Cam.ElsePivot.position = ArrPointofChangaPosition[arownumber];
            Cam.CameraChangePosition();
          }
      }
    }
  }

  /// <summary>
  /// Touching a menu gadget starts a drag and records the finger and the start position. Touching a
  /// button instead puts a highlight 0.5 units in front of it (z reduced). A touch on nothing
  /// clears GUIPressed.
  /// </summary>
  private void OnFingerDown(FingerDownEvent e)
  {
    if (e.Selection != null)
    {
      {
        string _name = e.Selection.name;

        // The !MenuDragging check stops a second finger from starting another drag.
        if (_name != "Menu_Plane" && !MenuDragging && MenuGadgetList.ContainsKey(e.Selection.name))
        {
          MenuDragging = true;
          Gadget_Number = MenuGadgetList[e.Selection.name];
          // Gadget 10 hides the pillow scale planes instead of toggling its own scale plane;
          // OnFingerUp turns them back on.
          if (Gadget_Number != 10)
            GList.ScalePlaneOnOff(Gadget_Number);
          else
            GList.ScalePlanesPilows.SetActive(false);
          dragFingerIndex = e.Finger.Index;
          Menu_Gadget_Start_Position = GList.GetMenuGadget(Gadget_Number).position;
        }
        else
        if (_name == "PauseButton" || _name == "BackButton" || _name == "HintButton")
        {
          GUIPressed = true;
          Vector3 temp = e.Selection.transform.position;
          temp.z -= 0.5f;
          PauseActiveButton.transform.position = temp;
          PauseActiveButton.SetActive(true);
        }
        else
        if (e.Selection.tag == "PauseButtons")
        {
          Vector3 temp = e.Selection.transform.position;
          temp.z -= 0.5f;
          ActiveButton.transform.position = temp;
          ActiveButton.SetActive(true);
        }
        else
        if (e.Selection.tag == "Numbers")
        {
          Vector3 temp = e.Selection.transform.position;
          temp.z -= 0.5f;
          GList.TitaniumActive.transform.position = temp;
          GList.TitaniumActive.SetActive(true);
        }
      }
    }
    else
      GUIPressed = false;
  }

  /// <summary>
  /// Maps the finger's pixel position to centred virtual GUI units. Example: Screen.width 1080,
  /// MyScreen.x 20, finger x 810 gives 810/1080*20 - 10 = 5. Only x and y change; the local z is
  /// kept.
  /// </summary>
  private void OnDrag(DragGesture gesture)
  {
    if (gesture.Phase == ContinuousGesturePhase.Updated && MenuDragging && !SetPause &&
      gesture.Fingers[0].Index == dragFingerIndex)
    {
      Vector3 DragPos = GList.GetMenuGadget(Gadget_Number).localPosition;
      DragPos.x = gesture.Position.x / Screen.width * GUISettings.MyScreen.x - Half_Of_Screen_Width;
      DragPos.y = gesture.Position.y / Screen.height * GUISettings.MyScreen.y - Half_Of_Screen_Height;
      GList.GetMenuGadget(Gadget_Number).localPosition = DragPos;
    }
  }

  /// <summary>
  /// Releases clear the highlights; at most one of the pause highlight and the button highlight is
  /// hidden per release.
  /// </summary>
  private void OnFingerUp(FingerUpEvent e)
  {
    if (PauseActiveButton.activeSelf)
      PauseActiveButton.SetActive(false);
    else
      if (ActiveButton.activeSelf)
      ActiveButton.SetActive(false);
    if (GList.HasTitaniumActive)
      if (GList.TitaniumActive.activeSelf == true)
        GList.TitaniumActive.SetActive(false);
    // On release of the dragging finger, a ray of up to 1000 units is cast from the finger
    // position. A hit on the gadget's event object uses the gadget; gadget 10 may cut a pillow or
    // duvet. Any other result sends the gadget back to its start position.
    if (MenuDragging && !SetPause && e.Finger.Index == dragFingerIndex)
    {
      MenuDragging = false;
      Ray ray = Camera.main.ScreenPointToRay(
      new Vector3(e.Position.x, e.Position.y, 0));
      RaycastHit hit;

      if (Physics.Raycast(ray, out hit, 1000))
      {
        if (hit.transform == GList.GetEventGadget(Gadget_Number))
        {
          // "Used" = 1 records that the current gadget was applied; the Showing dismissal in
          // OnTapMain sets it back to 0.
          PlayerPrefs.SetInt("Used", 1);
          GList.Gadget[Gadget_Number].GadgetUsed = true;
          GList.MenuGadgetDisappear(Gadget_Number);
          GList.ScalePlaneOnOff(Gadget_Number);
          // Gadgets 3 and 4 also open switches 4 and 9: the switch's on-clip is added under the
          // name "open", played, and the switch is flagged as on.
          if (Gadget_Number == 3)
          {
            var anims = GList.Switches[4].Switch.GetComponent<Animation>();
            anims.AddClip(GList.Switches[4].SwitchOnAnim, "open");
            anims.Play("open");
            GList.Switches[4].SwitchOnOF = true;
          }
          else if (Gadget_Number == 4)
          {
            var anims = GList.Switches[9].Switch.GetComponent<Animation>();
            anims.AddClip(GList.Switches[9].SwitchOnAnim, "open");
            anims.Play("open");
            GList.Switches[9].SwitchOnOF = true;
          }
        }
        else if (Gadget_Number == 10)
        {
          if (hit.transform.tag == "Pillow")
            GList.CutPillow(hit.transform);
          else if (hit.transform.tag == "Duvet")
            GList.CutDuvet(hit.transform);
          GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
          GList.ScalePlaneOnOff(Gadget_Number);
          GList.ScalePlanesPilows.SetActive(true);
        }
        else
          GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
        // Runs for every raycast hit, after whichever branch above ran.
        GList.ScalePlaneOnOff(Gadget_Number);
        if (Gadget_Number == 10)
          GList.ScalePlanesPilows.SetActive(true);
      }
      else
      {
        // A miss returns the gadget to the menu and restores its scale planes.
        GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
        GList.ScalePlaneOnOff(Gadget_Number);
        if (Gadget_Number == 10)
          GList.ScalePlanesPilows.SetActive(true);
      }
    }
  }

  /// <summary>
  /// Handles UI taps. In keypad mode (SetTitan), "C" clears the entry, "Off" closes the keypad and
  /// any other key appends its own name. Only presses 1 to 4 are added because CodeCount must stay
  /// below 5, so "1","2","3","4" builds "1234" and a fifth press is ignored until "C".
  /// </summary>
  private void OnTap(TapGesture gesture)
  {
    if (gesture.Selection != null)
    {
      string _name = gesture.Selection.name;
      if (SetTitan == true)
      {
        if (_name == "PauseButton")
        {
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
            default:
              {
                CodeCount++;
                if (CodeCount < 5)
                {
                  GList.Titaniumtext.text = GList.Titaniumtext.text + gesture.Selection.name;
                  // A match with TitaniumCode[CodeNumber] uses the gadget and advances CodeNumber,
                  // so the next titanium key is checked against the next code.
                  if (GList.Titaniumtext.text == GList.TitaniumCode[CodeNumber])
                  {
                    GList.Titaniumtext.text = "Right !";
                    GList.Gadget[Gadget_Number].GadgetUsed = true;
                    Invoke("TitaniumOff", 0.5f);
                    CodeNumber++;
                    GList.GadgetDisappear(Gadget_Number);
                    GList.MenuGadgetDisappear(Gadget_Number);
                  }
                }
                break;
              }
          }
          // Marks the tap as handled by the GUI so scene taps do not also react to keypad presses.
          GUIPressed = true;
        }
      }

      if (!SetPause)
      {
        if (_name == "PauseButton")
        {
          Pause();
        }
        if (_name == "BackButton")
        {
          Cam.UscalingCamera = true;
          BackButton.gameObject.SetActive(false);
        }
        if (_name == "HintButton")
        {
          // The hint parameter is the gadget index followed by 1 if used or 0 if not; gadget 7
          // used gives "71".
          string hintParam = "" + Gadget_Number;
          Debug.Log("Gadget_Number" + Gadget_Number);
          if (GList.Gadget[Gadget_Number].GadgetUsed)
            hintParam += "1";
          else
            hintParam += "0";
          GameObject.Find("Hints").SendMessage("helperClicked", hintParam);
        }

      }
      else
      if (SetPause)
      {
        switch (_name)
        {
          case "PauseToMainMenuButton":
            GameObject.Find("GleyAdsController").SendMessage("showInterstitial");
            // Before leaving, an interstitial is requested. With gadget 16 and "WasInPrison" = 1,
            // a panel's prisonGameOver is called instead of loading "main".
            if (Gadget_Number == 16 && PlayerPrefs.GetInt("WasInPrison") == 1)
              GameObject.Find("Panel-MainMenuYachtAds").SendMessage("prisonGameOver");
            else
              SceneManager.LoadScene("main");
            break;
          // Resuming turns camera movement back on and shows the back button if zoomed, or the
          // hint button if not.
          case "ResumeButton":
            PauseObject.SetActive(false);
            PauseButton.SetActive(true);
            SetPause = false;
            Cam.MovingCamera = true;
            if (!Scaling)
              HintButton.SetActive(true);
            if (Scaling)
              BackButton.gameObject.SetActive(true);
            break;
          case "MapResumeButton":
            HideMap();
            break;
          case "GoThereButton":
            // HideMap is delayed by 0.2 s, the same time GoThere first switches the camera off.
            Invoke("HideMap", 0.2f);
            GoThere();
            break;
          case "SoundOffButton":
            // The label text itself holds the on/off state; AudioListener.volume mutes or restores
            // all audio.
            if (SoundText.text == "sound:off")
            {
              SoundText.text = "sound:on";
              AudioListener.volume = 1;
            }
            else
            {
              SoundText.text = "sound:off";
              AudioListener.volume = 0;
            }
            break;
          case "RestartButton":
            // Clears GList's saved progress, then reloads the current scene by build index.
            GList.DeletePlayerPrefs();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            break;
        }
      }
    }
  }
  /// <summary>
  /// Builds the same index-plus-used-flag parameter as the in-game hint button and sends it to the
  /// "Hints" object.
  /// </summary>
  public void helperClickedPrison()
  {
    string hintParam = "" + Gadget_Number;
    Debug.Log("Gadget_Number" + Gadget_Number);
    if (GList.Gadget[Gadget_Number].GadgetUsed)
      hintParam += "1";
    else
      hintParam += "0";
    GameObject.Find("Hints").SendMessage("helperClicked", hintParam);
  }

  /// <summary>
  /// Opens the map with the arrow on the current viewpoint marker, then marks one objective. Before
  /// the first pickup it marks gadget 0; an unused gadget gets its event marker; a used one points
  /// to the next gadget, except that gadget 14 first needs switch 43 and the password, and gadget
  /// 13 needs the code bars.
  /// </summary>
  void ShowMap()
  {
    if (BackButton.gameObject.activeSelf == true)
      BackButton.gameObject.SetActive(false);
    HintButton.SetActive(false);
    Map.SetActive(true);
    // Only the camera's yaw is kept, so camera angles (30, 120, 5) give the arrow a rotation of
    // (0, 120, 0).
    Vector3 arrowAngles = new Vector3(0, 0, 0);
    Quaternion currentrot;
    currentrot = GList.MCamera.rotation;
    MapArrow.transform.position = MapPlayerPositions[arownumber].transform.position;
    arrowAngles.y = currentrot.eulerAngles.y;
    currentrot.eulerAngles = arrowAngles;
    MapArrow.transform.localRotation = currentrot;
    if (FirstGadgetTaken == false)
    {
      MapGadgets[0].SetActive(true);
      MapNeedToFind.gameObject.SetActive(true);
      MapNeedToFind.text = "Need to find : magnet";
    }
    else
    {
      if (!GList.Gadget[Gadget_Number].GadgetUsed)
      {
        MapEvents[Gadget_Number].SetActive(true);
        MapNeedToFind.gameObject.SetActive(true);
        MapNeedToFind.text = MapEventsNames[Gadget_Number];
      }
      else
      {
        if (Gadget_Number != 13)
        {
          if (Gadget_Number == 14 && GList.Switches[43].SwitchOnOF == false)
          {
            MapEvents[14].SetActive(true);
            MapNeedToFind.gameObject.SetActive(true);
            MapNeedToFind.text = "turn on the switch";
          }
          else if (Gadget_Number == 14 && GList.Switches[43].SwitchOnOF == true && PassworBrocken == false)
          {
            MapPassword.SetActive(true);
            MapNeedToFind.gameObject.SetActive(true);
            MapNeedToFind.text = "crack the password";
          }
          else
          {
            MapGadgets[Gadget_Number + 1].SetActive(true);
            MapNeedToFind.gameObject.SetActive(true);
            string tmpGadName;
            // An empty Gadget_Name falls back to the scene object's name for the display text.
            if (GList.Gadget[Gadget_Number + 1].Gadget_Name != string.Empty)
              tmpGadName = GList.Gadget[Gadget_Number + 1].Gadget_Name;
            else
              tmpGadName = GList.Gadget[Gadget_Number + 1].Gadget.name;
            MapNeedToFind.text = "Need to find : " + tmpGadName;
          }
        }
        else
        {
          if (Gadget_Number == 13 && CodeBarsOpen == false)
          {
            MapCodeBar.SetActive(true);
            MapNeedToFind.gameObject.SetActive(true);
            MapNeedToFind.text = "Need to find :  numbers";
          }
          else
          {
            MapGadgets[Gadget_Number + 1].SetActive(true);
            MapNeedToFind.gameObject.SetActive(true);
            string tmpGadName;
            if (GList.Gadget[Gadget_Number + 1].Gadget_Name != string.Empty)
              tmpGadName = GList.Gadget[Gadget_Number + 1].Gadget_Name;
            else
              tmpGadName = GList.Gadget[Gadget_Number + 1].Gadget.name;
            MapNeedToFind.text = "Need to find : " + tmpGadName;
          }
        }
      }
    }
  }

  /// <summary>
  /// Turns off every map marker, then closes the map and resumes camera movement. The loop indexes
  /// MapGadgets with MapEvents.Length, so MapGadgets must be at least as long.
  /// </summary>
  void HideMap()
  {
    if (MapNeedToFind.gameObject.activeSelf == true)
      MapNeedToFind.gameObject.SetActive(false);
    for (int i = 0; i < MapEvents.Length; ++i)
    {
      if (MapEvents[i].activeSelf == true)
        MapEvents[i].SetActive(false);
      if (MapGadgets[i].activeSelf == true)
        MapGadgets[i].SetActive(false);
    }
    if (MapCodeBar.activeSelf == true)
      MapCodeBar.SetActive(false);
    if (MapPassword.activeSelf == true)
      MapPassword.SetActive(false);
    Map.SetActive(false);
    SetPause = false;
    Cam.MovingCamera = true;
    HintButton.SetActive(true);
  }

  private void CameraOnOff()
  {
    if (GList.MCamera.gameObject.activeSelf == true)
      GList.MCamera.gameObject.SetActive(false);
    else
      GList.MCamera.gameObject.SetActive(true);
  }

  /// <summary>
  /// The camera is switched off at 0.2 s, moved at 0.22 s while inactive, and switched on again at
  /// 0.4 s, so the jump happens while it is hidden.
  /// </summary>
  void GoThere()
  {
    Invoke("CameraOnOff", 0.2f);
    Invoke("CamChangePosition", 0.22f);
    Invoke("CameraOnOff", 0.4f);
  }

  /// <summary>
  /// Picks a viewpoint from Gadget_Number and whether that gadget is used; cases not listed keep
  /// 12. Example: gadget 5 unused goes to 1, used goes to 6. The camera and scale pivot are then
  /// moved there and aimed at the current objective.
  /// </summary>
  void CamChangePosition()
  {
    GothereNum = 12;
    if (GList.Gadget[Gadget_Number].GadgetUsed == false)
    {
      switch (Gadget_Number)
      {
        case 4:
          GothereNum = 18;
          break;
        case 5:
          GothereNum = 1;
          break;
        case 7:
          GothereNum = 1;
          break;
        case 6:
          GothereNum = 22;
          break;
        case 8:
          GothereNum = 4;
          break;
        case 9:
          GothereNum = 7;
          break;
        case 12:
          GothereNum = 7;
          break;
        case 10:
          GothereNum = 14;
          break;
        case 11:
          GothereNum = 22;
          break;
        case 13:
          GothereNum = 3;
          break;
        case 14:
          GothereNum = 5;
          break;
        case 16:
          GothereNum = 7;
          break;
      }
    }
    else
    {
      switch (Gadget_Number)
      {
        case 3:
          GothereNum = 16;
          break;
        case 4:
          GothereNum = 14;
          break;
        case 10:
          GothereNum = 14;
          break;
        case 5:
          GothereNum = 6;
          break;
        case 6:
          GothereNum = 22;
          break;
        case 11:
          GothereNum = 22;
          break;
        case 7:
          GothereNum = 1;
          break;
        case 8:
          GothereNum = 7;
          break;
        case 9:
          GothereNum = 7;
          break;
        case 12:
          GothereNum = 7;
          break;
        case 13:
          if (CodeBarsOpen == false)
            GothereNum = 3;
          else
            GothereNum = 5;
          break;
        case 14:
          GothereNum = 5;
          if (PassworBrocken == true)
            GothereNum = 2;
          break;
        case 15:
          GothereNum = 2;
          break;
        default:
          GothereNum = 12;
          break;
      }
    }
    Vector3 temp;
    temp = ArrPointofChangaPosition[GothereNum];

    GList.MCamera.position = temp;
    Cam.ScalePivot.position = temp;
    // An unused gadget is aimed at directly before the first pickup and at its event object
    // afterwards. A used one aims at the next gadget, at the after-event objects for 11 and 13, or
    // at switch 43 for 14 until the password is broken.
    if (GList.Gadget[Gadget_Number].GadgetUsed == false)
    {
      if (FirstGadgetTaken == false)
        GList.MCamera.LookAt(GList.Gadget[Gadget_Number].Gadget);
      else
        GList.MCamera.LookAt(GList.Gadget[Gadget_Number].Event_Gadget);
    }
    else
    {
      if (Gadget_Number == 11 || Gadget_Number == 13)
        GList.MCamera.LookAt(GList.Gadget[Gadget_Number].Gadget_After_Event);
      else if (Gadget_Number == 14)
        if (GList.Switches[43].SwitchOnOF == false)
          GList.MCamera.LookAt(GList.Switches[43].Switch);
        else
          GList.MCamera.LookAt(GList.Switches[43].SwitchAfterEvent);
      else
        GList.MCamera.LookAt(GList.Gadget[Gadget_Number + 1].Gadget);
      if (Gadget_Number == 14 && PassworBrocken == true)
        GList.MCamera.LookAt(GList.Gadget[Gadget_Number + 1].Gadget);
    }
    Cam.Tmp.transform.rotation = GList.MCamera.rotation;

    // The arrows are swapped only when the viewpoint really changes, so the current arrow is never
    // switched back on.
    if (GothereNum != arownumber)
    {
      ArrOfArrows[arownumber].SetActive(true);
      ArrOfArrows[GothereNum].SetActive(false);
      arownumber = GothereNum;
    }
  }
  private void UscalingCam()
  {
    Cam.UscalingCamera = true;
  }
  /// <summary>
  /// Closes the keypad if it exists and is open, shows the pause panel and leaves keypad mode, so
  /// keypad taps stop until it is reopened.
  /// </summary>
  void Pause()
  {
    if (GList.HasHitanium)
      if (GList.TitaniumMenu.activeSelf == true)
        GList.TitaniumMenu.SetActive(false);
    PauseButton.SetActive(false);
    PauseObject.SetActive(true);
    HintButton.SetActive(false);
    SetPause = true;
    if (SetTitan == true)
      SetTitan = false;
  }

  private void LoadLevel()
  {
    SceneManager.LoadScene(LevelName);
  }

  /// <summary>
  /// Callback with the door code result. A correct result uses and removes the current gadget; the
  /// keypad closes after 0.4 s either way.
  /// </summary>
  public void codeFromPrisonDoorDone(bool correct)
  {
    print("Retur code is: " + correct);
    if (correct == true)
    {
      GList.Gadget[Gadget_Number].GadgetUsed = true;
      GList.GadgetDisappear(Gadget_Number);
      GList.MenuGadgetDisappear(Gadget_Number);
    }
    Invoke("TitaniumOff", 0.4f);
  }

  /// <summary>
  /// Resets keypad input and leaves show mode, bringing back the back button.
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
  /// Pauses, freezes the camera, and opens the map after 0.15 s.
  /// </summary>
  private void tsShowHint()
  {
    SetPause = true;
    Cam.MovingCamera = false;
    Invoke("ShowMap", 0.15f);
  }

  /// <summary>
  /// Number of keypad presses counted since the last clear.
  /// </summary>
  private int CodeCount;
  /// <summary>
  /// Index into GList.TitaniumCode; it only increases, once per correct code.
  /// </summary>
  private int CodeNumber;
  private bool AnimPlaying;
}
