/*
 * Runs a level's item puzzle. Using one item reveals the next, and using the last one saves
 * progress, opens the door and loads another scene. Items, switches and code panels are mostly
 * shown and hidden by shifting them ±100 (or +1000) on y instead of deactivating them. It shares
 * state with Menu (Showing, SetPause, SetTitan, Coding, Gadget_Number, SwitchNumber) and
 * CameraMove. Timed steps run through Invoke, and Update eases the camera to a fixed end pose once
 * CameraMoveToDoor starts it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One entry per item in a level. Gadget is the scene object, which drops 100 on y when the
/// previous item is used. ShowGadet follows the camera and is animated when picked up, and
/// Menu_Gadget is placed in front of the menu plane. Event_Gadget and Gadget_After_Event trade
/// places when the item is used.
/// </summary>
[System.Serializable]
public class GadgetType
{
	public Transform ScaleCameraPlane;
	public string Gadget_Name;
	public Transform Gadget;
	public Transform ShowGadet;
	public Transform Menu_Gadget;
	public Transform Event_Gadget;
	public Transform Gadget_After_Event;
		public bool HasAltenativeEvent;
		public Transform Altenative_Event_Gadget;
	public bool HasAnimation;
	public Animation GadgetAnimation;
	public bool HasSound;
	public AudioSource GadgetSound;
}

/// <summary>
/// One toggleable scene object. SwitchOnOF holds its current state, and SwitchEvent and
/// SwitchAfterEvent trade places by ±100 on y at each toggle when HasEvent is set.
/// </summary>
[System.Serializable]
public class SwitchesType
{
	
	public Transform Switch;
	public bool SwitchOnOF;
	public AnimationClip SwitchOnAnim;
	public AnimationClip SwitchOffAnim;
	public bool HasAudio;
	public AudioSource SwitchSound;
	public bool HasEvent;
	public Transform SwitchEvent;
	public Transform SwitchAfterEvent;
}

public class GadgetsList : MonoBehaviour {
	
	public Transform FirstGadgetPlane;
	public Transform AlternativeScalePlane;
	public Transform MoreScalePlane;
	public Transform OneMoreScalePlane;
	public Transform SecondMoreScalePlane;
	
	
	public AudioSource TakeGadgetAudio;
	public ParticleSystem TakeGadgetParticle;
	
	public TextMesh[] CodeText;
	public string CodeNumber;
	public Transform CodePlane;
	public AudioSource CodeClickAudio;
	
	public Pleyer_Menu Menu;
	public Camera_Move CameraMove;
	public Transform MCamera;
	
	public TextMesh GadgetName;
	
	[SerializeField]
	public GadgetType[] Gadget;
	
	[SerializeField]
	public SwitchesType[] Switches;
	
	//Level ending
	
	public Transform LoadingText;
	public Transform PauseButton;
	public Vector3 EndCameraPosition;
	public Vector3 EndAngle;
	Quaternion EndCameraRotation;
	
	
		public AudioSource DoorAudio;
		public Animation DoorAnimation;
	
	
	
	public bool HasHitanium;
	
	public GameObject TitaniumMenu;
	
	public GameObject TitaniumLoad;
	
	public bool HasTitaniumActive;
	
	public GameObject TitaniumActive;
	public TextMesh Titaniumtext;
	public string[] TitaniumCode;
	void Start () {
		
		// The inspector Euler angles become the rotation the ending camera move targets.
		EndCameraRotation.eulerAngles = EndAngle;
		
		MCamera = Camera.main.transform;
		
		for(int i=0; Gadget.Length > i;i++)
	{
			// Parenting each pickup model to the camera keeps it in view wherever the camera
			// turns.
			Gadget[i].ShowGadet.parent = MCamera;
	}
		
		// GameObject.Find returns null when no object has the name, and the following SendMessage
		// call then throws; the empty catch lets the level start without those panels.
		try
		{
		GameObject.Find("Panel-Social").SendMessage("showHideSocial",false,SendMessageOptions.DontRequireReceiver);
		GameObject.Find("Panel-MainMenuYachtAds").SendMessage("hideMMAd",SendMessageOptions.DontRequireReceiver);
		}catch{}
	}
	
	public int GadgetsCount()
	{
		
		return Gadget.Length;
	}
	
	public Transform GetSwitch(int ID)
	{
		
		return Switches[ID].Switch;
	}
	
	public Transform GetGadget(int ID)
	{
		return Gadget[ID].Gadget;
	}
	
	public Transform GetShowGadget(int ID)
	{
		return Gadget[ID].ShowGadet;
	}
	
	public Transform GetMenuGadget(int ID)
	{
		return Gadget[ID].Menu_Gadget;
	}
	
	public Transform GetEventGadget(int ID)
	{
		return Gadget[ID].Event_Gadget;
	}
	
	public Transform GetAlternativeEventGadget(int ID)
	{
		return Gadget[ID].Altenative_Event_Gadget;
	}
	
	public void SwitchOnOff(int ID)
	{
		if(!Menu.GUIPressed)
		{
			if(Switches[ID].SwitchOnOF)
			{
				
				// The clip is added before each play; if the switch is still animating, nothing
				// happens, the state stays the same, and the click is ignored.
				Animation a = Switches[ID].Switch.GetComponent<Animation>();
				
				a.AddClip(Switches[ID].SwitchOffAnim, "close");
				
				if(!a.isPlaying)
				{
					if(Switches[ID].HasEvent)
					{
						// This runs before the state flips, so SwitchEventPos still sees the old
						// state.
						SwitchEventPos();
					}
					
					if(Switches[ID].HasAudio)
					{
						Switches[ID].SwitchSound.Play();
					}
					a.Play("close");
					
					
					// The state flips only after a clip has started, which keeps it in step with
					// the animation actually played.
					Switches[ID].SwitchOnOF = !Switches[ID].SwitchOnOF;
				}
			}
			else
			{
				
				Animation a = Switches[ID].Switch.GetComponent<Animation>();
				a.AddClip(Switches[ID].SwitchOnAnim, "open");
				
				if(!a.isPlaying)
				{
					
					 if(Switches[ID].HasEvent)
					{
						SwitchEventPos();
					}
					
					a.Play("open");
					
					
					Switches[ID].SwitchOnOF = !Switches[ID].SwitchOnOF;
				
				if(Switches[ID].HasAudio)
				{
					Switches[ID].SwitchSound.Play();
				}
				}
			}
		}
	}
	
	public void SwitchEventPos()
	{
		// The index comes from Menu.SwitchNumber, not from the ID given to SwitchOnOff, so the two
		// must match for the right switch's objects to move.
		int number = Menu.SwitchNumber;
		
		// Off (about to turn on): the after-event object drops 100 into place and the event object
		// rises 100 out of view; turning off reverses both moves.
		if(!Switches[number].SwitchOnOF)
		{
			Vector3 pos = Switches[number].SwitchAfterEvent.position;
			pos.y -= 100;
			Switches[number].SwitchAfterEvent.position = pos;
			
			pos = Switches[number].SwitchEvent.position;
			pos.y += 100;
			Switches[number].SwitchEvent.position = pos;
		}
		else
		{
			Vector3 pos = Switches[number].SwitchAfterEvent.position;
			pos.y += 100;
			Switches[number].SwitchAfterEvent.position = pos;
			
			pos = Switches[number].SwitchEvent.position;
			pos.y -= 100;
			Switches[number].SwitchEvent.position = pos;
		}
	}
	
	public void AlternativeEventRun(int ID)
	{
		// Raising the menu copy 1000 units takes it out of the menu, and the pause and hint
		// buttons are hidden while the loading object shows.
		Vector3 V = Gadget[ID].Menu_Gadget.position;
			V.y +=1000;
			Gadget[ID].Menu_Gadget.position = V;
		
		PauseButton.gameObject.SetActive(false);
		Menu.HintButton.SetActive(false);
		TitaniumLoad.SetActive(true);
	}
	
	
	public void ChangeLevel()
	{
		// Only Level_A3 uses this exit. The door opens, the loading text appears after 1 s, and
		// OtherLevel loads Level_A2 after 2 s.
		if(SceneManager.GetActiveScene().name=="Level_A3")
		{
			PlayerPrefsSets();
		CameraMove.MovingCamera=false;
		CameraMoveToDoor();
		
		DoorAnimation.Play();
		DoorAudio.Play();
		Invoke("Loading",1);
		Invoke("OtherLevel",2);
		
		}
	}
	
	void OtherLevel()
	{
		if(SceneManager.GetActiveScene().name=="Level_A3")
		{
		SceneManager.LoadScene("Level_A2");
		}
				
			
		
	}
	
	public void PlayerPrefsSets()
	{
		if(SceneManager.GetActiveScene().name=="Level_A3")
		{
			
		PlayerPrefs.SetInt("BL",1);
		
		}
		
	}
	
	public void SelfOpenGadget(int ID)
	{
		// Items without an animation take effect by the after-event object dropping 100 and the
		// event object rising 100; animated items play their animation instead.
		if(!Gadget[ID].HasAnimation)
		{
			Vector3 V = Gadget[ID].Gadget_After_Event.position;
			
			CameraMove.UscalingCamera=false;
			
			V.y -=100;
			Gadget[ID].Gadget_After_Event.position = V;
			V = Gadget[ID].Event_Gadget.position;
			V.y += 100;
			Gadget[ID].Event_Gadget.position = V;
		}
		else
		{
		
		Gadget[ID].GadgetAnimation.Play();
		}
		// With the tag cleared, the "Code" tag checks in ShowGadgetDisappear and
		// MenuGadgetDisappear no longer match this object.
		Gadget[ID].Event_Gadget.tag = "Untagged";
		
		// Reveals the next item; with 5 items, ID 2 lowers item 3, and ID 4 is last and lowers
		// nothing.
		if(ID<Gadget.Length-1)
		{
			Vector3 V = Gadget[ID+1].Gadget.position;
			V.y -= 100;
			Gadget[ID+1].Gadget.position = V;
		}
		
		if(Gadget[ID].HasSound)
		{
			Gadget[ID].GadgetSound.Play();
		}
	}
	
	
	//enable\disable scale plane of the gadget
	public void ScalePlaneOnOff(int ID)
	{
		// IDs at or past the end of Gadget are ignored, so callers can pass an index one past the
		// last item.
		if(ID<Gadget.Length)
		{
			if(Gadget[ID].ScaleCameraPlane.gameObject.activeSelf)
			{
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(false);
			}
			else
			{
				Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
			}
		}
	}
	
	//For BackGrouns
	public void GadgetDisappear(int ID)
	{
		// GadgetAppear applies the opposite shift, so one call of each leaves the item where it
		// started.
		Vector3 V = Gadget[ID].Gadget.position;
			V.y +=100;
		Gadget[ID].Gadget.position = V;
	}
	
	//For BackGround
	public void GadgetAppear(int ID)
	{
		Vector3 V = Gadget[ID].Gadget.position;
			V.y -=100;
		Gadget[ID].Gadget.position = V;
	}
	
	//Show button appear or Open Titanium lock menu
	public void ShowGadget(int ID)
	{
		Menu.BackButton.gameObject.SetActive(false);
		// The two TitaniumKey objects are matched by name and open a lock screen instead of the
		// pickup display.
		if(Gadget[ID].Gadget.name!="TitaniumKey" && Gadget[ID].Gadget.name!="TitaniumKey1")
		{
			Menu.Showing=true;
			Gadget[ID].ShowGadet.GetComponent<Animation>().Play();
			
			// An empty Gadget_Name falls back to the scene object's name for the label.
			if(Gadget[ID].Gadget_Name==string.Empty)
			{
				GadgetName.text = Gadget[ID].Gadget.name;
			}
			else
			{
				GadgetName.text = Gadget[ID].Gadget_Name;
			}
			GadgetName.gameObject.SetActive(true);
		}
		else
		{
			// In Level_11 the lock screen is a panel on GameFunctions, and each key name sends its
			// own code string; other levels open TitaniumMenu after 0.2 s.
			if(SceneManager.GetActiveScene().name=="Level_11")
			{
				GadgetName.gameObject.SetActive(false);
				Menu.BackButton.gameObject.SetActive(false);
				Menu.HintButton.SetActive(false);
				Menu.SetTitan=true;
				
				if(Gadget[ID].Gadget.name=="TitaniumKey")
				{
					GameObject.Find("GameFunctions").SendMessage("openDoorCodePanel", "7245");
				}
			
				if(Gadget[ID].Gadget.name=="TitaniumKey1")
				{
					GameObject.Find("GameFunctions").SendMessage("openDoorCodePanel", "753");
				}
			}
			else
			{
				Invoke("ShowTitaniumMenu",0.2f);
			}
		}
	}
	
		void ShowTitaniumMenu()
		{
			GadgetName.gameObject.SetActive(false);
			Menu.BackButton.gameObject.SetActive(false);
			
			
			Menu.HintButton.SetActive(false);
			Menu.SetTitan=true;
			TitaniumMenu.SetActive(true);
			
			// In Level_A3 the label reads "Open any level". With Menu.lev11 set, the label is
			// hidden and Titaniumtext is cleared; otherwise the pause button is hidden. The BL key
			// saved by PlayerPrefsSets is removed either way.
			if(SceneManager.GetActiveScene().name=="Level_A3")
			{
				GadgetName.text = "Open any level";
				if(Menu.lev11)
				{
					GadgetName.gameObject.SetActive(false);
					Titaniumtext.text = string.Empty;
				}
				else
				{	
					Menu.PauseButton.SetActive(false);
				}
				
		PlayerPrefs.DeleteKey("BL");
				
			}
			
			if(SceneManager.GetActiveScene().name=="Level_A8")
			{
				// In Level_A8, Titaniumtext shows only while no FindBL key is saved.
				if(!PlayerPrefs.HasKey("FindBL"))
				{
					Titaniumtext.gameObject.SetActive(true);
				}
				else
				{
					Titaniumtext.gameObject.SetActive(false);
				}
			}
	}
	
	
	//For ui menu
	public void ShowGadgetDisappear(int ID)
	{
		Menu.BackButton.gameObject.SetActive(false);
		
		Vector3 V = Gadget[ID].ShowGadet.position;
			V.y +=100;
			TakeGadgetAudio.Play();
			TakeGadgetParticle.Play();
		Gadget[ID].ShowGadet.position = V;
		
		// For items whose event object is tagged "Code", the pickup animation keeps running.
		if(Gadget[ID].Event_Gadget.tag != "Code")
		{
			Gadget[ID].ShowGadet.GetComponent<Animation>().Stop();
		}
		
		GadgetName.gameObject.SetActive(false);
		Menu.Showing=false;
	}
	public void MenuGadgetAppear(int ID)
	{
		Vector3 V = Menu.Menu_Plane.position;
			// Placing the menu copy 5 units toward smaller z from the menu plane puts it at a
			// fixed offset in front of the plane.
			V.z-=5;
		Gadget[ID].Menu_Gadget.position = V;
	}
	
	//For ui menu
	public void MenuGadgetDisappear(int ID)
	{
		if(ID<Gadget.Length)
		{
			// Re-enables the item's scale plane; ScalePlaneOnOff toggles the same object.
			Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
		}
		Vector3 V = Gadget[ID].Menu_Gadget.position;
		V.y +=1000;
		Gadget[ID].Menu_Gadget.position = V;
		
		if(!Gadget[ID].HasAnimation)
		{
			if(Gadget[ID].Gadget_After_Event!=null)
			{
				V = Gadget[ID].Gadget_After_Event.position;
				V.y -=100;
				Gadget[ID].Gadget_After_Event.position = V;
			}
			V = Gadget[ID].Event_Gadget.position;
			V.y += 100;
			Gadget[ID].Event_Gadget.position = V;
			
			// A "Code" event object rises a further 100, 200 in total, while its after-event
			// object drops only 100.
			if(Gadget[ID].Event_Gadget.tag == "Code")
			{
				V = Gadget[ID].Event_Gadget.position;
			V.y += 100;
			Gadget[ID].Event_Gadget.position = V;
			}
		}
		else
		{
			if(Gadget[ID].Event_Gadget.tag != "Code")
			{
			Gadget[ID].GadgetAnimation.Play();
			}
		}
		
		
		if(Gadget[ID].HasSound)
		{
			Gadget[ID].GadgetSound.Play();
		}
		
		
		
		// Any item but the last reveals the next one; using the last item ends the level.
		if(ID<Gadget.Length-1)
		{
			ID++;
			
			V = Gadget[ID].Gadget.position;
			V.y -= 100;
			Gadget[ID].Gadget.position = V;
		}
		else
		{
			if(SceneManager.GetActiveScene().name=="Level_A8")
			{
				PlayerPrefs.SetInt("Prison",1);
			}
			
			
			// The saved level only grows: at buildIndex 7 a saved 5 becomes 8, while a saved 8
			// stays. registerFlurry is sent with level-1 only when the value changes.
			int savedLevel = PlayerPrefs.GetInt("Level");
			int level = SceneManager.GetActiveScene().buildIndex;
			if(savedLevel<level+1)
			{
				PlayerPrefs.SetInt("Level",level+1);
				try
				{
				GameObject.Find("GameFunctions").SendMessage("registerFlurry", level-1);
				}catch{}
			}
			if(level==19 && savedLevel<20)
			{
				PlayerPrefs.SetInt("FirsPL",1);
			}
			if(level==15 && savedLevel>16)
			{
				PlayerPrefs.DeleteKey("BreackLevels");
			}
			// Pausing and hiding the buttons stops further input while the door opens; the camera
			// move starts after 2 s.
			Menu.SetPause=true;
			PauseButton.gameObject.SetActive(false);
			Menu.BackButton.gameObject.SetActive(false);
			
				DoorAudio.Play();
				DoorAnimation.Play();
				
			Invoke("CameraMoveToDoor",2);
			
			
			// Build indices 13 and 20 go on after the door differently. Index 13 opens
			// TitaniumMenu after 3 s instead of loading. Index 20 gets its loading step from the
			// Level_A8 else-branch below, because this first branch excludes it.
			if(level!=20 && level!=13)
			{
				Invoke("Loading",3.2f);
				Invoke("NewLevel",4);
			}
			else if(level==13)
			{
				Invoke("ShowTitaniumMenu",3);
			}
			
			
			if(SceneManager.GetActiveScene().name=="Level_A8")
			{
				PlayerPrefs.DeleteKey("FirsPL");
				Invoke("ShowTitaniumMenu",3);
			}
			else if(level==20)
			{
				Invoke("Loading",3.2f);
				Invoke("NewLevel",4);
			}
		}
		
	}
	
	void NewLevel()
	{
		Debug.Log("NEW-LERVL");
		int level = SceneManager.GetActiveScene().buildIndex;
		// After indices 13 and 20 the Main scene loads; any other index sends showInterstitial to
		// the object found by name, then loads the next build index.
		if(level!=20 && level!=13)
		{	try
			{
				GameObject.Find("GleyAdsController").SendMessage("showInterstitial");
			}catch{}
			SceneManager.LoadScene(level+1);
		}
		else
		{
			SceneManager.LoadScene("Main");
		}
	}
	
	void Loading()
	{
		LoadingText.gameObject.SetActive(true);
	}
	
	
	
	//Code for gadget number
	public void Coding(int num)
	{
		print("Coding");
		
		Menu.BackButton.gameObject.SetActive(false);
		
		PauseButton.gameObject.SetActive(false);
		// Each press adds one to the digit and wraps: "9" gives 10, which becomes "0".
		// Convert.ToInt32 throws FormatException if the text is not a number.
		string digitText = CodeText[num].text;
		int digit = System.Convert.ToInt32(digitText);
		digit++;
		if(digit==10)digit=0;
		digitText = System.Convert.ToString(digit);
		CodeText[num].text = digitText;
		CodeClickAudio.Play();
		
		// The code is compared with the first three digits joined as text, so CodeText needs at
		// least three entries.
		if(CodeNumber == CodeText[0].text+CodeText[1].text+CodeText[2].text)
		{
			// On a match the code plane rises out of view and the current Menu.Gadget_Number item
			// is used up as if from the menu; on a mismatch the back and pause buttons stay
			// hidden.
			Vector3 V = CodePlane.position;
			V.y += 1000;
			CodePlane.position = V;
		
			MenuGadgetDisappear(Menu.Gadget_Number);
			GadgetDisappear(Menu.Gadget_Number);
			Menu.Coding=false;
			
			Menu.BackButton.gameObject.SetActive(true);
			
			PauseButton.gameObject.SetActive(true);
		}
	}
	
	public void digitCodeDone(bool correct)
	{
		// Unlike Coding, this restores the buttons and clears Coding whether or not the code was
		// correct.
		if(correct)
		{
					MenuGadgetDisappear(Menu.Gadget_Number);
			GadgetDisappear(Menu.Gadget_Number);
			
		}
		Menu.Coding=false;
		Menu.BackButton.gameObject.SetActive(true);	
		PauseButton.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Set by CameraMoveToDoor and cleared by Update when the camera reaches the end position.
	/// </summary>
	bool LevelEnding;
	
	//Camera in Final. This function started before the change level.
	void CameraMoveToDoor()
	{
		Menu.BackButton.gameObject.SetActive(false);
		Menu.HintButton.SetActive(false);
		LevelEnding =true;
	}
	
	//Final move
	void Update()
	{
		if(LevelEnding)
		{
				// Lerp factor deltaTime*2 eases the camera more slowly than the drag code's factor
				// of 5. CameraMove.MovingCamera is cleared every frame until the camera is within
				// 0.2 units.
				MCamera.rotation = Quaternion.Lerp(MCamera.rotation, EndCameraRotation, Time.deltaTime * 2);
				MCamera.position = Vector3.Lerp(MCamera.position, EndCameraPosition, Time.deltaTime * 2);
				CameraMove.MovingCamera=false;
				
				if(Vector3.Distance(MCamera.position,EndCameraPosition)<0.2f)
				{
					LevelEnding =false;
				}
		}
		
	}
}

/// <summary>
/// Same per-item record as GadgetType, without the alternative-event fields.
/// </summary>
[System.Serializable]
public class GadgetTypeTutorial
{
	public string Gadget_Name;
	public Transform ScaleCameraPlane;
	public Transform Gadget;
	public Transform ShowGadet;
	public Transform Menu_Gadget;
	public Transform Event_Gadget;
	public Transform Gadget_After_Event;
	public bool HasAnimation;
	public Animation GadgetAnimation;
	public bool HasSound;
	public AudioSource GadgetSound;
}
