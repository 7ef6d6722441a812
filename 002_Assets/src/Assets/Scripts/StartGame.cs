/*
 * Runs the main menu scene. Start reads saved progress from PlayerPrefs; after that, taps and
 * finger events switch between the main menu, a theme picker and a grid of level buttons, or load
 * a scene. Start clamps the saved level and works out the grid spacing that LevelSelect later
 * uses, so Start must run before any theme button is tapped. LevelSelect records each button's
 * name against its index in LevList, and OnTap maps that index back to a scene build index using
 * the Horror flag. Scene loads go through loadGameLevel, which also hides the social and advert
 * panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class StartGame : MonoBehaviour
{
	public GameObject LevelSelectFon; 

	public Transform LevelButtonPrefab;
	public Transform LockLevelButtonPrefab;	
	public Transform ActiveButton;
	public Transform ActiveMenuButton;
	public GameObject MainMenu;
	public GameObject ThemeSelectMenu;
	public GameObject HorrorActiveButton;
	public GameObject HorrorUnActiveButton;
	public GameObject PrisonActiveButton;
	public GameObject PrisonUnActiveButton;
	
	public Transform Loadingplane;

	public GameObject NewCornerPrison; 
	public GameObject NewCornerPrison1; 

	public GameObject ExitButton;
	
	/// <summary>
	/// Set by the theme buttons in OnTap. It chooses the scene offset a level button maps to, and
	/// whether the bonus level can unlock.
	/// </summary>
	private bool Horror = false;

	/// <summary>
	/// True whenever the BreackLevels key exists, whatever its value; it makes the third level
	/// button appear locked.
	/// </summary>
	bool BreackLevels = false;
	private float ButtonHiehgt = 128f;
	private float ButtonWidth = 128f;
	/// <summary>
	/// Holds the created level buttons by zero-based index. It is sized for 20, while the callers
	/// shown pass 12 or 7.
	/// </summary>
	private Transform[] Buttons;
	private GameObject Levels;
	private float ScreenWidth;
	private float ScreenHeight;
	/// <summary>
	/// Equal gaps between buttons, derived in Start for six columns and five rows.
	/// </summary>
	private float Delta_X;
	private float Delta_Y;
	/// <summary>
	/// Grid cursor used while LevelSelect places buttons. Both are reset to zero when it finishes,
	/// so the next grid starts again at the top left.
	/// </summary>
	private int Rows;
	private int Colums;
	/// <summary>
	/// Highest level scene index reached, read from the Level key and clamped to 2..20 in Start.
	/// </summary>
	private int LastLevel;
	/// <summary>
	/// Unlock limit for the grid being built: buttons with an index below LastOpenedLevel - 1 are
	/// open.
	/// </summary>
	private int LastOpenedLevel;
	private int Level;
	/// <summary>
	/// Value of the OpenedLevel key, or 0 when the key is absent; a nonzero value can open one
	/// extra Horror button.
	/// </summary>
	private int BonusLevel;
	/// <summary>
	/// Maps a button's GameObject name, such as Level3, to its zero-based index so OnTap can find
	/// the level from the tapped object.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, int> LevList = new System.Collections.Generic.Dictionary<string, int>();

	// Use this for initialization
	void Start ()
	{
		ExitButton.SetActive (false);
		if (PlayerPrefs.HasKey ("BreackLevels")) {
			BreackLevels = true;
		}
		// GetInt gives 0 when the key is missing, so a fresh install ends up at 2 after the clamp
		// below.
		LastLevel = PlayerPrefs.GetInt ("Level");
		print ("LastLevel " + LastLevel);
		PlayerPrefs.DeleteKey ("BL");
		if (PlayerPrefs.HasKey ("OpenedLevel")) {
			BonusLevel = PlayerPrefs.GetInt ("OpenedLevel");
		} else {
			BonusLevel = 0;
		}
		if (LastLevel < 2) {
			LastLevel = 2;
		} else if (LastLevel > 20) {
			LastLevel = 20;
		}
		Buttons = new Transform[20];	
		Levels = new GameObject ();
		ScreenWidth = GUISettings.MyScreen.x;
		ScreenHeight = GUISettings.MyScreen.y;
		// Six buttons of 128 leave seven equal gaps; on a 1024-wide screen each gap is (1024 -
		// 768) / 7 ≈ 36.6.
		Delta_X = (ScreenWidth - ButtonWidth * 6f) / 7f;
		Delta_Y = (ScreenHeight - ButtonHiehgt * 5f) / 6f;
		// The prison "new" badge shows when the prison is reachable (Prison key, or LastLevel 14
		// or 20) and PrisonIsNotNew has not been stored.
		if (PlayerPrefs.HasKey ("Prison") || LastLevel == 20 || LastLevel == 14) {
			if (!PlayerPrefs.HasKey ("PrisonIsNotNew")) {
				NewCornerPrison1.SetActive (true);
			} else {
				NewCornerPrison1.SetActive(false);
			}
		} else {
			NewCornerPrison1.SetActive (false);
		}

		GameObject.Find ("Panel-MainMenuYachtAds").SendMessage ("showMMAd", SendMessageOptions.DontRequireReceiver);

	}

	/// <summary>
	/// Returns to the main menu: hides the level grid and its background, refreshes the prison
	/// badge the same way Start does, and shows the social and advert panels again.
	/// </summary>
	private void MMenu()
	{
		MainMenu.SetActive (true);
		Levels.SetActive (false);
		LevelSelectFon.SetActive (false);
		if (PlayerPrefs.HasKey ("Prison") || LastLevel == 20 || LastLevel == 14) {
			if (!PlayerPrefs.HasKey ("PrisonIsNotNew")) {
				NewCornerPrison1.SetActive (true);
			} else {
				NewCornerPrison1.SetActive(false);
			}
		} else {
			NewCornerPrison1.SetActive (false);
		}
		GameObject.Find ("Panel-Social").SendMessage ("showHideSocial", true, SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("Panel-MainMenuYachtAds").SendMessage ("showMMAd", SendMessageOptions.DontRequireReceiver);
		Debug.Log ("ShowMMAd 1");
	}
	
	/// <summary>
	/// Builds the level grid for the chosen theme: creates levelCount buttons, picks an open or
	/// locked prefab for each, lays them out in rows of six under Levels, then swaps the main menu
	/// for the grid. LastOpenedLevel and Horror must be set before the call.
	/// </summary>
	private void LevelSelect(int levelCount)
	{


		ThemeSelectMenu.SetActive (false);
		LevelSelectFon.SetActive (true);
		Levels.SetActive (false);
		GameObject.Find ("Panel-Social").SendMessage ("showHideSocial", false, SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("Panel-MainMenuYachtAds").SendMessage ("hideMMAd", SendMessageOptions.DontRequireReceiver);

		// Colums runs 1..6 and then wraps to 1 while Rows grows, so index 6 lands in column 1 of
		// the second row.
		for (int i = 0; i < levelCount; i++) {
			Colums ++;
			if (Colums > 6) {
				Rows++;
				Colums = 1;
			} 
			// Mansion example with LastLevel 5: LastOpenedLevel is 5, so indices 0..3 (buttons
			// 1-4, scenes 2-5) are open.
			if (i < (LastOpenedLevel - 1)) {
				if(!BreackLevels)
				{
					Buttons[i] = Instantiate (LevelButtonPrefab, Vector3.zero, Quaternion.identity) as Transform;
					Transform buttonText = Buttons [i].FindChild ("Text");
					TextMesh buttonTextMesh = buttonText.GetComponent<TextMesh> ();
					buttonTextMesh.text = (i + 1).ToString ();
				}
				else if(BreackLevels && i == 2)
				{
					// With BreackLevels set, index 2 (button 3) gets the locked prefab even inside
					// the open range.
					Buttons[i] = Instantiate (LockLevelButtonPrefab, Vector3.zero, Quaternion.identity) as Transform;
				}
				else
				{
					Buttons[i] = Instantiate (LevelButtonPrefab, Vector3.zero, Quaternion.identity) as Transform;
					Transform buttonText = Buttons [i].FindChild ("Text");
					TextMesh buttonTextMesh = buttonText.GetComponent<TextMesh> ();
					buttonTextMesh.text = (i + 1).ToString ();
				}
			} else if (BonusLevel == 0) {
				Buttons[i] = Instantiate (LockLevelButtonPrefab, Vector3.zero, Quaternion.identity) as Transform;
			} else if ((BonusLevel - 13) == i && Horror) {
				Buttons[i] = Instantiate (LevelButtonPrefab, Vector3.zero, Quaternion.identity) as Transform;
				Transform buttonText = Buttons [i].FindChild ("Text");
				TextMesh buttonTextMesh = buttonText.GetComponent<TextMesh> ();
				buttonTextMesh.text = (i + 1).ToString ();

			} else {
				Buttons[i] = Instantiate (LockLevelButtonPrefab, Vector3.zero, Quaternion.identity) as Transform;
			}
			Buttons[i].eulerAngles += new Vector3(0f, 180f, 0f);
			Buttons[i].name = "Level" + (i + 1); 
			// Scales buttons against a reference screen height of 768.
			float scaleFactor = GUISettings.MyScreen.y/768;
			Buttons[i].localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
			// x centres the button in its column on an axis whose zero is the screen centre:
			// column 1 on a 1024-wide screen gives 36.6 - 512 + 64 ≈ -411. y steps down one gap
			// plus one button height per row from the top, with a further offset of 125.
			Buttons[i].position = new Vector3 (Colums * Delta_X + (Colums - 1) * ButtonWidth - ScreenWidth/2f + ButtonWidth/2f, ScreenHeight/2f - ButtonHiehgt/2f - Delta_Y * (Rows + 1) - Rows * ButtonHiehgt - 125f, 10f);
			Buttons[i].parent = Levels.transform;		
			// Writes the name-to-index mapping OnTap relies on; rebuilding a grid overwrites
			// entries that have the same name.
			LevList[Buttons[i].name] = i;
		}
		Levels.SetActive (true);
		MainMenu.SetActive (false);
		Colums = 0;
		Rows = 0;
	}
	
	/// <summary>
	/// Shows the theme picker. Horror becomes active from LastLevel 14, and Prison when the Prison
	/// key exists or LastLevel is 20.
	/// </summary>
	private void ThemeSelect()
	{
		ThemeSelectMenu.SetActive (true);
		if (LastLevel < 14) {
			HorrorActiveButton.SetActive (false);
			HorrorUnActiveButton.SetActive (true);
		} else {
			HorrorActiveButton.SetActive (true);
			HorrorUnActiveButton.SetActive (false);		
		}
		if (PlayerPrefs.HasKey ("Prison") || LastLevel == 20) {
			PrisonActiveButton.SetActive (true);
			PrisonUnActiveButton.SetActive (false);
			if (!PlayerPrefs.HasKey ("PrisonIsNotNew")) {
				NewCornerPrison.SetActive (true); 
			} else {
				NewCornerPrison.SetActive (false);
			}
		} else {
			PrisonActiveButton.SetActive (false);
			PrisonUnActiveButton.SetActive (true);
		}
		MainMenu.SetActive (false);
	}
	
	/// <summary>
	/// Moves a highlight 2 units lower on Z than the touched object and shows it; the object's tag
	/// picks the level-button or the main-button highlight.
	/// </summary>
	void OnFingerDown(FingerDownEvent e) {
		if (e.Selection != null) {
			if(e.Selection.transform.tag == "Button") {
				ActiveButton.position = e.Selection.transform.position;
				ActiveButton.position -= new Vector3(0f,0f ,2f);
				ActiveButton.GetComponent<Renderer>().enabled = true;
			} else if(e.Selection.transform.tag == "MainButton") {
				ActiveMenuButton.position = e.Selection.transform.position;
				ActiveMenuButton.position -= new Vector3(0f,0f, 2f);
				ActiveMenuButton.GetComponent<Renderer>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Hides both highlights on any finger release.
	/// </summary>
	void OnFingerUp(FingerUpEvent e) {
		ActiveButton.GetComponent<Renderer>().enabled = false;
		ActiveMenuButton.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// A Button-tagged object is a level button and loads its scene at once; for anything else, the
	/// object's name picks a menu action.
	/// </summary>
	void OnTap(TapGesture gesture) 
	{
		if (gesture.Selection != null) {
			print (gesture.Selection.name);
			if(gesture.Selection.tag == "Button")
			{
				if(!Horror)
				{
					// Mansion index 0 maps to scene 2 and Horror index 0 to scene 14. A name
					// missing from LevList throws KeyNotFoundException.
					Level = LevList[gesture.Selection.name] + 2;			
				}
				else
				{
					Level = LevList[gesture.Selection.name] + 14;	
				}
				loadGameLevel(Level);

				return;
			}
			
			switch (gesture.Selection.name)
			{
			case "SelectLevelButton":
				ThemeSelect();
				break;

			case "PlayButton":
				MainMenu.SetActive (false);
				Loadingplane.gameObject.SetActive (true);
				// The loadYacht branch runs only when the obscured size value equals screen height
				// × width + 1000 and PrisonIsNotNew exists. Otherwise, a player with neither
				// prison key resumes at LastLevel (or scene 1 when there is no Level key), and
				// anyone else goes to the Prison scene.
				if(
					((ObscuredPrefs.GetInt ("size") == Screen.height * Screen.width + 1000 && PlayerPrefs.HasKey ("PrisonIsNotNew")))
				   ) 
				{
					GameObject.Find ("Panel-MainMenuYachtAds").SendMessage ("loadYacht");
				}
				else if 
				(
				 (!PlayerPrefs.HasKey ("PrisonIsNotNew") && !PlayerPrefs.HasKey ("Prison"))
				)
				{
					if (PlayerPrefs.HasKey ("Level")) {
						loadGameLevel (LastLevel);
					} else {
						loadGameLevel (1);
					}
				}
				else {
					SceneManager.LoadScene ("Prison");
				}

				break;

			case "Back":	
				loadGameLevel (0);
				break;
				
			case "Tutorial":
				loadGameLevel (1);
				break;

			case "MoreGames":
				GameObject.Find ("GameFunctions").SendMessage ("showOtherGames");
				break;
				
			case "MensionButton":
				Horror = false;
				LastOpenedLevel = LastLevel;
				LevelSelect (12);
				break;

			case "HorrorButton":
				Horror = true;
				// Horror scenes start at 14, so LastLevel 16 gives 4, which opens buttons 1-3.
				LastOpenedLevel = (LastLevel - 12);
				LevelSelect (7);
				break;

			case "PrisonButton":
				ThemeSelectMenu.SetActive (false);
				Loadingplane.gameObject.SetActive (true);
				SceneManager.LoadScene ("Prison");
				break;
				
				
			case "ExitButton":
				Application.Quit();
				
				break;
			}
		}
	}

	/// <summary>
	/// LoadScene finishes on the next frame, so the panels found here still belong to the current
	/// scene when the messages go out.
	/// </summary>
	private void loadGameLevel(int lvl)
	{
		SceneManager.LoadScene (lvl);
		GameObject.Find ("Panel-Social").SendMessage ("showHideSocial", false, SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("Panel-MainMenuYachtAds").SendMessage ("hideMMAd", SendMessageOptions.DontRequireReceiver);
			GameObject.Find ("Hints").SendMessage ("showHideHelper", true, SendMessageOptions.DontRequireReceiver);
	}

}
