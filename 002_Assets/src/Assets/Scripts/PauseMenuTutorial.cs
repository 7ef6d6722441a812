/*
 * Drives touch input for a tutorial scene: it moves gadget icons, moves the hint arrow and hint
 * text, and runs a pause menu. Start builds name-to-index tables from GList, so the name of a
 * touched object becomes a gadget index stored in Gadget_Number and read by later handlers. A drag
 * starts in OnFingerDown on a menu gadget and follows that same finger in OnDrag. It ends in
 * OnFingerUp with a raycast that either accepts the drop on the matching event gadget or snaps the
 * icon back. While SetPause is true, OnTap answers only the pause menu buttons, and OnTapMain,
 * OnDrag and the drop are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PMenuTutorial : MonoBehaviour
{
    public Camera_MoveTutorial Cam;
    public GadgetsListTutorial GList;
    public Transform Menu_Plane;
    public GameObject PauseButton;
    public GameObject PauseObject;
    public GameObject PauseActiveButton;
    public Transform ResumeButton;
    public Transform MainMenuButton;
    public Transform RestartButton;
    public Transform SounOffButton;
    public GameObject ActiveButton;
    public Transform BackButton;
    public TextMesh SoundText;
    public TextMesh TutorialText;
    public Transform TutorialArrow;
    public Transform AccessCardObj;
    public Transform CardReaderObj;
    public Transform CardReader;
    /// <summary>
    /// Index into GList's parallel gadget lists, shared across handlers; the last tap or
    /// finger-down that matched a gadget sets it.
    /// </summary>
    public int Gadget_Number;
    /// <summary>
    /// These four tables are keyed by GameObject name; if two gadgets share a name, the later index
    /// overwrites the earlier one.
    /// </summary>
    private Dictionary<string, int> GadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> MenuGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> EventGadgetList = new Dictionary<string, int>();
    private Dictionary<string, int> ShowGadgetList = new Dictionary<string, int>();

    /// <summary>
    /// World position of the menu gadget when the drag began, restored when the drop misses its
    /// target.
    /// </summary>
    private Vector3 Menu_Gadget_Start_Position;

    /// <summary>
    /// Half of the virtual screen size from GUISettings, used to shift drag coordinates so the
    /// origin is at the screen centre.
    /// </summary>
    private float Half_Of_Screen_Width;
    private float Half_Of_Screen_Height;

    public bool Coding;
    /// <summary>
    /// Index of the finger that started the drag; moves and lifts from other fingers are ignored.
    /// </summary>
    private int dragFingerIndex;

    private int dragFinger;
    /// <summary>
    /// MenuDragging is true from finger-down on a menu gadget until that finger lifts; SetPause is
    /// true while the pause menu is open.
    /// </summary>
    public bool MenuDragging, SetPause, Scaling, Showing;

    void Start()
    {
        Half_Of_Screen_Width = GUISettings.MyScreen.x / 2;
        Half_Of_Screen_Height = GUISettings.MyScreen.y / 2;
        // The arrow first points at the access card; OnTapMain later moves it to the card reader.
        TutorialArrow.parent = AccessCardObj;
        TutorialArrow.GetComponent<Animation>().Play();

        for (int i = 0; i < GList.GadgetsCount(); i++)
        {
            // Indexer assignment rather than Add, so duplicate names do not throw.
            GadgetList[GList.GetGadget(i).name] = i;
            MenuGadgetList[GList.GetMenuGadget(i).name] = i;
            EventGadgetList[GList.GetEventGadget(i).name] = i;
            ShowGadgetList[GList.GetShowGadget(i).name] = i;
        }  
    }

    /// <summary>
    /// Runs only for a tap on some object while not paused; the checks below are separate ifs, so
    /// one tap can trigger more than one branch.
    /// </summary>
    private void OnTapMain(TapGesture gesture)
    {
        if (gesture.Selection != null && SetPause == false)
        {
            if (Showing == true)
            {
                // Leaving the show view: the menu icon returns, the show gadget hides, and the
                // camera unscales 0.1 s later through Invoke, which looks up UscalingCam by its
                // string name.
                GList.MenuGadgetAppear(Gadget_Number);
                GList.ShowGadgetDisappear(Gadget_Number);
                BackButton.gameObject.SetActive(false);
                TutorialText.gameObject.SetActive(true);
                Invoke("UscalingCam", 0.1f);         
            }

            if (gesture.Selection.tag == "Scale")
            {
                // The tapped object becomes the plane the camera scales toward.
                Cam.ScalingCamera = true;
                Cam.ScalePlane = gesture.Selection;
            }
            else if (gesture.Selection.tag == "Code" && Coding == false)
            {
                // The flag makes this branch run only once, so the code plane drops by 1000 on y a
                // single time.
                Coding = true;
                Gadget_Number = GadgetList["Code"];
                Vector3 pos = GList.CodePlane.position;
                pos.y -= 1000;
                GList.CodePlane.position = pos;
                GList.MenuGadgetAppear(Gadget_Number);
            }

            // While Scaling, tapping a known gadget points the arrow at the card reader and starts
            // the reader animation. The new instruction text is set while the text is hidden, and
            // it appears again when the show view is left.
            if (Scaling == true && GadgetList.ContainsKey(gesture.Selection.name))
            {
                Gadget_Number = GadgetList[gesture.Selection.name];
                TutorialArrow.parent = CardReaderObj;
                CardReader.GetComponent<Animation>().Play();
                TutorialText.text = "Drag Access card icon on cardreader";
                TutorialText.gameObject.SetActive(false);
                GList.GadgetDisappear(Gadget_Number);
                BackButton.gameObject.SetActive(false);

                // Code-tagged gadgets have no show view.
                if (gesture.Selection.tag != "Code")
                {
                    GList.ShowGadget(Gadget_Number);
                }
            }
        }
    }

    private void OnFingerDown(FingerDownEvent e)
    {
        if (e.Selection != null)
        {
            // Branches are exclusive; a menu gadget takes priority over the buttons below.
            if (e.Selection.name != "Menu_Plane" && MenuDragging == false && MenuGadgetList.ContainsKey(e.Selection.name))
            {
                MenuDragging = true;
                Gadget_Number = MenuGadgetList[e.Selection.name];
                // Called with Gadget_Number + 1, the same argument OnFingerUp passes.
                GList.ScalePlaneOnOff ( Gadget_Number + 1);
                dragFingerIndex = e.Finger.Index;
                Menu_Gadget_Start_Position = GList.GetMenuGadget(Gadget_Number).position;
            }

            else if (e.Selection.name == "PauseButton")
            {
                Vector3 butt = PauseButton.transform.position;
                // The pressed image sits 0.5 less on z than the button it covers.
                butt.z -= 0.5f;
                PauseActiveButton.transform.position = butt;
                PauseActiveButton.SetActive(true);
            }

            else if (e.Selection.name == "BackButton")
            {
                Vector3 butt = BackButton.position;
                butt.z -= 0.5f;
                PauseActiveButton.transform.position = butt;
                PauseActiveButton.SetActive(true);
            }

            else if (e.Selection.tag == "PauseButtons")
            {
                Vector3 butt = e.Selection.transform.position;
                // Pause-menu highlight is placed 0.5 below the button on y.
                butt.y -= 0.5f;
                ActiveButton.transform.position = butt;
                ActiveButton.SetActive(true);
            }
        }
    }

    private void OnDrag(DragGesture gesture)
    {
        // Check the gesture's current phase.
        if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            if (MenuDragging == true && SetPause == false && gesture.Fingers[0].Index == dragFingerIndex)
            {
                Vector3 pos = GList.GetMenuGadget(Gadget_Number).localPosition;
                // Pixels to virtual units, then centred: on a 1080-pixel-wide screen with
                // MyScreen.x 1920, touch x 540 gives 540/1080*1920 - 960 = 0, the centre.
                pos.x = gesture.Position.x / Screen.width * GUISettings.MyScreen.x - Half_Of_Screen_Width;
                pos.y = gesture.Position.y / Screen.height * GUISettings.MyScreen.y - Half_Of_Screen_Height;
                GList.GetMenuGadget(Gadget_Number).localPosition = pos;
            }
        }
    }

    private void OnFingerUp(FingerUpEvent e)
    {
        // Any finger lift clears a pressed-button highlight, whichever finger made it.
        if(PauseActiveButton.activeSelf == true)
        {
            PauseActiveButton.SetActive(false);
        }
        else if (ActiveButton.activeSelf == true)
        {
            ActiveButton.SetActive(false);
        }

        if (MenuDragging == true && SetPause == false && e.Finger.Index == dragFingerIndex)
        {
            MenuDragging = false;

            // Ray from the lift point, up to 1000 units; only the first collider hit counts.
            Ray raycast = Camera.main.ScreenPointToRay(new Vector3(e.Position.x, e.Position.y, 0));

            RaycastHit hit;

            if (Physics.Raycast(raycast, out hit, 1000f))
            {
                // The drop counts only on the event gadget with the same index, so the access card
                // must land on its own reader.
                if (hit.transform == GList.GetEventGadget(Gadget_Number))
                {
                    GList.MenuGadgetDisappear(Gadget_Number);
                    TutorialArrow.gameObject.SetActive(false);
                    TutorialText.gameObject.SetActive(false);
                    CardReader.GetComponent<Animation>().Stop();
                    GList.ScalePlaneOnOff(Gadget_Number + 1);
                }

                else
                {
                    GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
                }

                GList.ScalePlaneOnOff(Gadget_Number + 1);
            }
            else
            {
                // Nothing hit: the icon returns to where the drag began.
                GList.GetMenuGadget(Gadget_Number).position = Menu_Gadget_Start_Position;
                GList.ScalePlaneOnOff(Gadget_Number + 1);
            }
        }
    }

    private void OnTap(TapGesture gesture)
    {
        if (gesture.Selection != null)
        {
            if (SetPause == false)
            {
                if (gesture.Selection.name == "PauseButton")
                {
                    Pause();
                }

                if (gesture.Selection.name == "BackButton")
                {
                    Cam.UscalingCamera = true;
                    BackButton.gameObject.SetActive(false);
                }

                // Only these three names map to Coding indexes 0–2; other Code-tagged names do
                // nothing.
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
                    }
                }
            }

            else if (SetPause == true)
            {
                switch (gesture.Selection.name)
                {
                    case "PauseToMainMenuButton":
                        // Loads the "main" scene and clears the pause flag.
                        SceneManager.LoadScene("main");
                        SetPause = false;
                        break;

                    case "ResumeButton":
                        PauseObject.SetActive(false);
                        PauseButton.SetActive(true);
                        SetPause = false;
                        // Restarts camera movement when the game resumes.
                        Cam.MovingCamera = true;
                        break;

                    case "SoundOffButton":
                        // The label text holds the sound state; any text other than "sound:off" is
                        // treated as on, so this press mutes. AudioListener.volume is global to
                        // all audio.
                        if (SoundText.text == "sound:off")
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

                }
            }
        }


    }

    /// <summary>
    /// Target of the delayed Invoke in OnTapMain.
    /// </summary>
    private void UscalingCam()
    {
        Cam.UscalingCamera = true;
    }

    /// <summary>
    /// Sets SetPause, which makes OnTap answer the pause menu buttons and blocks tapping and
    /// dragging gadgets.
    /// </summary>
    private void Pause()
    {
        PauseButton.SetActive(false);
        PauseObject.SetActive(true);
        SetPause = true;
    }
}
