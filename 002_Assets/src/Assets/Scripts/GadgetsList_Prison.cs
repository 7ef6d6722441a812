/*
 * Runs the prison level: the same pickup, show, menu and use chain as the tutorial, plus toggle
 * switches that swap event objects, cuttable pillows and duvets, a five-digit bar lock, a password
 * monitor and titanium key items. Progress is kept in PlayerPrefs: "Switches" stores one digit per
 * switch, and other keys hold the item position, the bar lock and the password. ReadPlayerPrefs
 * rebuilds the scene from these keys and depends on the array that Start allocates.
 * DeletePlayerPrefs clears them during the ending. In the ending the camera turns to the end angle
 * in Update, after which the door plays and a congratulation screen or the next scene follows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One toggle; SwitchOnOF is its current state, and HasEvent makes a toggle swap SwitchEvent with
/// SwitchAfterEvent.
/// </summary>
[System.Serializable]
public class SwitchesType1
{
	public Transform				Switch;
	public bool 						SwitchOnOF;
	public AnimationClip				SwitchOnAnim;
	public AnimationClip				SwitchOffAnim;
	public bool 						HasAudio;
	public AudioSource			SwitchSound;
	public bool						HasEvent;
	public Transform					SwitchEvent;
	public	Transform					SwitchAfterEvent;
}

public class GadgetsList_Prison : MonoBehaviour
{
	[SerializeField]
	public GadgetType1[]			Gadget;
	[SerializeField]
	public SwitchesType1[]		Switches;

	public Transform		FirstGadgetPlane;

	public AudioSource	TakeGadgetAudio;
	public ParticleSystem TakeGadgetParticle;

	public TextMesh []	CodeText;
	public string	CodeNumber;
	public Transform	CodePlane;
	public AudioSource  CodeClickAudio;

	public Pleyer_Menu_Prison Menu;
	public Camera_Move_Prison CameraMove;
	public Transform		MCamera;
	public TextMesh			GadgetName;
	public Transform 		LoadingText;
	public Transform		PauseButton;

	public Vector3		EndCameraPosition;
	public Vector3		EndAngle;
	private	Quaternion	EndCameraRotation;


	public AudioSource  DoorAudio;
	public Animation	DoorAnimation;

	public bool			HasHitanium;
	public GameObject TitaniumMenu;
	public GameObject TitaniumLoad;
	public bool HasTitaniumActive;
 	public GameObject TitaniumActive;	
 	public  TextMesh	Titaniumtext;
	public	string[]	TitaniumCode;

public	GameObject ScalePlanesPilows;
public	Transform PilowPrefab;
public	Transform DuvetPrefab;

public	TextMesh[]	CodeBarText;
public	Transform[]	CodeBars;
public	Animation	CodeDoorAnimation;
public	AudioSource	CodeDoorAudio;

public	GameObject	MonitorPasswording;
public	GameObject	MonitorWithExitCode;
public	Transform	CodingExitPlane;

public AudioSource  PillowCutAudio;

public GameObject	GadgetsFolder;
public	int[]		PlayerPrefsSwitches;

public GameObject	CongratulationScreen;

	private bool		LevelEnding;
	private bool		CameraMoving;

	void Start ()
	{
		// Sized to the switch count; ReadPlayerPrefs indexes into it.
		PlayerPrefsSwitches=new int[Switches.Length];
		
		EndCameraRotation.eulerAngles=EndAngle;
		MCamera=Camera.main.transform;
		for (int i = 0; i < Gadget.Length; i++) {
			Gadget[i].ShowGadet.parent=MCamera;
		}

		// GameObject.Find returns null when a panel is absent, and the resulting exception is
		// swallowed.
		try{
		GameObject.Find ("Panel-Social").SendMessage ("showHideSocial",false,SendMessageOptions.DontRequireReceiver);
		GameObject.Find ("Panel-MainMenuYachtAds").SendMessage ("hideMMAd",SendMessageOptions.DontRequireReceiver);
		} catch {
		}
	}

	public void DeletePlayerPrefs()
	{
		PlayerPrefs.DeleteKey("Switches");
		PlayerPrefs.DeleteKey("Gadget_number");
		PlayerPrefs.DeleteKey("Used");
		PlayerPrefs.DeleteKey("CodeBarsOk");
		PlayerPrefs.DeleteKey("PasswordBrocken");
		PlayerPrefs.DeleteKey("FirstTaken");
	}
	public void ReadPlayerPrefs()
	{
		if(PlayerPrefs.HasKey ("Switches"))
		{		
			// Reset first, then each saved character is parsed into its slot; "0101" turns on
			// switches 1 and 3.
			for(int i=0;i<PlayerPrefsSwitches.Length;i++)
			{
				PlayerPrefsSwitches[i]=0;
			}
			string states=PlayerPrefs.GetString("Switches");		
			char[] stateChars = states.ToCharArray();
			for( int j=0;j<stateChars.Length;j++)
			{				
				int.TryParse(stateChars[j].ToString(), out PlayerPrefsSwitches[j]);
				
			}
			for(int i=0;i<PlayerPrefsSwitches.Length;i++)
			{
				if(PlayerPrefsSwitches[i]==1)
				{
					Animation	A=Switches[i].Switch.GetComponent<Animation>();
					A.AddClip(Switches[i].SwitchOnAnim,"open");
					if(!A.isPlaying)
					{
						// SwitchEventPos reads Menu.SwitchNumber, so it is set first; it runs
						// before SwitchOnOF becomes true, and while the flag is false it takes the
						// branch that lowers the after-event object. Switches 39, 40 and 43 skip
						// this step.
						if(Switches[i].HasEvent && i!=39 && i!=40&& i!=43)
						{								
							Menu.SwitchNumber=i;
							SwitchEventPos();
						}					
						// A speed of 2000 makes the open clip finish almost at once, so restored
						// switches appear already on.
						A["open"].speed=2000;	
						A.Play("open");					
						Switches[i].SwitchOnOF=true;					
					}

				}
			}
		}
		if (PlayerPrefs.HasKey ("Gadget_number"))
		{			
			int gadgetNumber=PlayerPrefs.GetInt("Gadget_number");
			int used=PlayerPrefs.GetInt("Used");
			// Whenever an item number is saved, the first item's pickup and show objects are
			// deactivated.
			Gadget[0].ShowGadet.gameObject.SetActive(false);	
			Gadget[0].Gadget.gameObject.SetActive(false);	
			// Used 0 means the saved item is still in the menu, so it is put back there; otherwise
			// the next pickup is lowered into play.
			if(gadgetNumber==0)
			{
				if(used==0)
				{
					MenuGadgetAppear (0);
				}
				else
				{
					Gadget[0].Event_Gadget.gameObject.SetActive(false);
					Vector3 temp=Gadget[1].Gadget.position;		
					temp.y-=100;
					Gadget[1].Gadget.position=temp;
				}
			}
			else
			{
				// Items 1 to gadgetNumber-1 replay their used state; item 2's animation is not
				// replayed.
				for (int i = 1; i < gadgetNumber; i++) 
				{	
					Gadget[i].ShowGadet.gameObject.SetActive(false);	
					if(Gadget[i].HasAnimation==false)
					{
						Vector3 temp=Gadget[i].Gadget_After_Event.position;		
						temp.y-=100;
						Gadget[i].Gadget_After_Event.position=temp;			
						temp=Gadget[i].Event_Gadget.position;
						temp.y+=100;
						Gadget[i].Event_Gadget.position=temp;
					}
					else
					if(i!=2)
					{
						Gadget[i].GadgetAnimation.Play();
					}
				}
			
			if(used==0)
			{
				MenuGadgetAppear (gadgetNumber);
			}
			else
			{
				// The next pickup drops 100 units, or 200 when the saved number is 11 and switch
				// 39 is on.
				if (gadgetNumber < Gadget.Length - 1) 
				{
					Vector3 temp=Gadget[gadgetNumber+1].Gadget.position;		
					temp.y-=100;
					if(gadgetNumber== 11 && Switches[39].SwitchOnOF  ){
						temp.y-=100;
					}
					Gadget[gadgetNumber+1].Gadget.position=temp;
				}

				if(Gadget[gadgetNumber].HasAnimation==false)
				{
					Vector3 temp=Gadget[gadgetNumber].Gadget_After_Event.position;		
					temp.y-=100;
					Gadget[gadgetNumber].Gadget_After_Event.position=temp;			
					temp=Gadget[gadgetNumber].Event_Gadget.position;
					temp.y+=100;
					Gadget[gadgetNumber].Event_Gadget.position=temp;
				}
				else
				if(gadgetNumber!=2)
				{
					Gadget[gadgetNumber].GadgetAnimation.Play();
				}				
				Gadget[gadgetNumber].GadgetUsed=true;
				
				// A used item 16 replays the ending: the camera snaps to
				// Menu.ArrPointofChangaPosition[7] at the end rotation, the congratulation screen
				// follows at 6 s on the first visit, and later visits load the next scene.
				if(gadgetNumber==16 && used==1)
				{
					Menu.SetPause=true;
					CameraMove.MovingCamera=false;
					MCamera.position=Menu.ArrPointofChangaPosition[7];	
					MCamera.rotation=EndCameraRotation;
					Invoke("CameraMoveToDoor",1);
					Invoke("DeletePlayerPrefs",3);

					if(!PlayerPrefs.HasKey("WasInPrison"))
					{
						Invoke("CongratulationScreenOn",6);

						PlayerPrefs.SetInt("WasInPrison",1);
					}
					else
					{
						Invoke("NewLevel",6);
					}
				}
				if(gadgetNumber==2 && used==1)
				{
					Gadget[3].Gadget.localPosition=new Vector3(0.02358f,-100,0.84823f);
				}				
			}			
			// With switch 43 on and the password not yet entered, the password monitor is lowered
			// into view.
			if(Switches[43].SwitchOnOF && Menu.PassworBrocken==false)
			{
				Vector3 temp=MonitorPasswording.transform.position;
				temp.y-=100;
				MonitorPasswording.transform.position=temp;
			}
			Gadget[0].Event_Gadget.gameObject.SetActive(false);
			}		
			// Restores the open bar lock by replaying the door and setting the digits to the
			// combination that CodeBarsCoding checks.
			if(PlayerPrefs.HasKey ("CodeBarsOk"))			
			{			
				Menu.CodeBarsOpen=true;
				CodeDoorAnimation.Play();
				CodeBarText[0].text="5";
				CodeBarText[1].text="7";
				CodeBarText[2].text="2";
				CodeBarText[3].text="9";
				CodeBarText[4].text="1";				
			}

			if(PlayerPrefs.HasKey ("PasswordBrocken"))
			{
				PasswordEnter();
			}
		}		
	}


	public void PasswordEnter()
	{
		Menu.PassworBrocken=true;
		MonitorPasswording.SetActive(false);
		MonitorWithExitCode.SetActive(true);
		// The exit dial plane drops 100 units into play; the saved key lets ReadPlayerPrefs repeat
		// this.
		Vector3 temp=CodingExitPlane.position;
		temp.y-=100;
		CodingExitPlane.position=temp;
		PlayerPrefs.SetInt("PasswordBrocken",1);
	}
	public void CodeBarsCoding(int ID)
	{
		print("NUM"+ID);
		string temp=CodeBarText[ID].text;
		int tempint;
		// TryParse leaves 0 on bad text, so such a digit becomes 1; 9 wraps to 0.
		int.TryParse(temp,out tempint);
		tempint++;
		if(tempint>9)
			tempint=0;
	
		temp=tempint.ToString();
		CodeBarText[ID].text=temp;


		// The match is saved so that ReadPlayerPrefs can reopen the lock.
		if(CodeBarText[0].text=="5"&&CodeBarText[1].text=="7"&&CodeBarText[2].text=="2"&&CodeBarText[3].text=="9"&&CodeBarText[4].text=="1")
		{				
			PlayerPrefs.SetInt("CodeBarsOk",1);
			Menu.CodeBarsOpen=true;
			CodeDoorAudio.Play();
			CodeDoorAnimation.Play();
		}
	}
	public void CutDuvet(Transform TR)
	{
		// The duvet replacement takes the cut object's pose, and the original is destroyed.
		Transform T=(Transform) Instantiate(DuvetPrefab,Vector3.zero,Quaternion.identity);
		PillowCutAudio.Play();
		T.position=TR.position;
		T.rotation=TR.rotation;		
		Destroy(TR.gameObject);
	}

	public void CutPillow(Transform TR)
	{
		Transform T=(Transform) Instantiate(PilowPrefab,Vector3.zero,Quaternion.identity);
		PillowCutAudio.Play();
		// The pillow replacement is parented to the cut object, which is kept but hidden by
		// disabling its Renderer.
		T.parent=TR;
		T.position=TR.position;
		T.localRotation=TR.parent.rotation;		
		TR.GetComponent<Renderer>().enabled = false; 
	}
	public int GadgetsCount()
	{
		return Gadget.Length;
	}
	public Transform GetCodeBars(int ID)
	{
		return CodeBars[ID];
	}
	public Transform GetSwitch(int ID)
	{
		return Switches[ID].Switch;
	}
	public	Transform GetGadget(int ID)
	{
		return Gadget[ID].Gadget;
	}
	public	Transform GetShowGadget(int ID)
	{
		return Gadget[ID].ShowGadet;
	}
	public	Transform GetMenuGadget(int ID)
	{
		return Gadget[ID].Menu_Gadget;
	}
	public	Transform GetEventGadget(int ID)
	{
		return Gadget[ID].Event_Gadget;
	}
	public	Transform GetAlternativeEventGadget(int ID)
	{
		return Gadget[ID].Altenative_Event_Gadget;
	}
	void SetSwitchPrefs(int ID,bool B)
	{
		// On first write the string gets one '0' per switch; with four switches, setting ID 2 on
		// gives "0010".
		if(!PlayerPrefs.HasKey("Switches"))
		{
			string tempstr = string.Empty;
			for(int i=0;i<Switches.Length;i++)
			{
				tempstr+="0";
			}
			PlayerPrefs.SetString("Switches",tempstr);			
		}
		string states=PlayerPrefs.GetString("Switches");		
		char[] stateChars = states.ToCharArray ();
		if(B)
		stateChars[ID] = '1';
		else
		stateChars[ID] = '0';
		states=string.Empty;
		for(int i=0;i<stateChars.Length;i++)
		{
			states+=stateChars[i].ToString();
		}
		PlayerPrefs.SetString("Switches", states);
	}

	public void SwitchOnOff(int ID)
	{		
		// Ignored while Menu.GUIPressed is set or while the switch's animation plays.
		// SwitchEventPos acts on Menu.SwitchNumber, not ID, so it only moves this switch's objects
		// when the two match.
		if(!Menu.GUIPressed )
		if(Switches[ID].SwitchOnOF)
		{	
				Animation	A=Switches[ID].Switch.GetComponent<Animation>();		
				A.AddClip (Switches[ID].SwitchOffAnim,"close");
			if(!A.isPlaying)
			{
				SetSwitchPrefs(ID,false);

				if(Switches[ID].HasEvent == true)
				{				
					SwitchEventPos();
				}
				if(Switches[ID].HasAudio == true)
				{
					Switches[ID].SwitchSound.Play();
				}
				A.Play("close");
				Switches[ID].SwitchOnOF=!Switches[ID].SwitchOnOF;				
			}
		}
		else
		{
			Animation	A=Switches[ID].Switch.GetComponent<Animation>();		
			A.AddClip (Switches[ID].SwitchOnAnim,"open");
			if(!A.isPlaying)
			{		
				SetSwitchPrefs(ID,true);
				if(Switches[ID].HasEvent == true)
				{				
					SwitchEventPos();
				}				
				A.Play("open");
				Switches[ID].SwitchOnOF=!Switches[ID].SwitchOnOF;

				if(Switches[ID].HasAudio == true)
				{
					Switches[ID].SwitchSound.Play();
				}
			}
		}
	}
	public void SwitchEventPos()
	{
		int number=Menu.SwitchNumber;
		// Runs before the flag flips, so turning a switch on lowers the after-event object and
		// raises the event object, and turning it off reverses this.
		if(Switches[number].SwitchOnOF==false)
		{			
			Vector3 pos=Switches[number].SwitchAfterEvent.position;
			pos.y-=100;
			Switches[number].SwitchAfterEvent.position=pos;
			pos=Switches[number].SwitchEvent.position;
			pos.y+=100;
			Switches[number].SwitchEvent.position=pos;
		}
		else
		{									
			Vector3 pos=Switches[number].SwitchAfterEvent.position;
			pos.y+=100;
			Switches[number].SwitchAfterEvent.position=pos;	
			pos=Switches[number].SwitchEvent.position;
			pos.y-=100;
			Switches[number].SwitchEvent.position=pos;	
		}
	}

	public void ScalePlaneOnOff(int ID)
	{         
		// IDs past the end do nothing here.
		if (ID < Gadget.Length) {
			if (Gadget [ID].ScaleCameraPlane.gameObject.activeSelf)
				Gadget [ID].ScaleCameraPlane.gameObject.SetActive (false);
			else
				Gadget [ID].ScaleCameraPlane.gameObject.SetActive (true);
		}
	}
	public void GadgetDisappear(int ID)
	{
		Vector3 temp=Gadget[ID].Gadget.position;
		temp.y+=100;
		Gadget[ID].Gadget.position=temp;
	}
	
	public void GadgetAppear(int ID)
	{
		Vector3 temp=Gadget[ID].Gadget.position;
		temp.y-=100;
		Gadget[ID].Gadget.position=temp;
	}

	public void ShowGadget(int ID)
	{
		Menu.BackButton.gameObject.SetActive(false);
		print("Gadget name: "+Gadget[ID].Gadget.name);
		// Titanium keys skip the show animation and, after 0.2 s, ask GameFunctions to open a code
		// panel.
		if(Gadget[ID].Gadget.name=="TitaniumKey" ||   Gadget[ID].Gadget.name=="TitaniumKey1" )
			{
				Invoke("ShowTitaniumMenu",0.2f);
			}
		else
		{
			Menu.Showing=true;			
			Gadget[ID].ShowGadet.GetComponent<Animation>().Play();
			if(Gadget[ID].Gadget_Name==string.Empty)
				GadgetName.text=Gadget[ID].Gadget.name;
			else
				GadgetName.text=Gadget[ID].Gadget_Name;
			GadgetName.gameObject.SetActive(true);
		}
	}
	
	void ShowTitaniumMenu()
	{		
		GadgetName.gameObject.SetActive(false);
		Menu.BackButton.gameObject.SetActive(false);
		Menu.SetTitan=true;
		GameObject.Find("GameFunctions").SendMessage("openPrisonDoorCodePanel");
	}
	public void ShowGadgetDisappear(int ID)
	{
		Menu.BackButton.gameObject.SetActive(false);
		Vector3 temp=Gadget[ID].ShowGadet.position;
		temp.y+=100;
		TakeGadgetAudio.Play();
		TakeGadgetParticle.Play();
		Gadget[ID].ShowGadet.position=temp;		
		Gadget[ID].ShowGadet.GetComponent<Animation>().Stop();
		// Besides being lifted, the show model is deactivated.
		Gadget[ID].ShowGadet.gameObject.SetActive(false);
		
		if(Gadget[ID].Event_Gadget.tag!="Code")
		Gadget[ID].ShowGadet.GetComponent<Animation>().Stop();
		GadgetName.gameObject.SetActive(false);
		Menu.Showing=false;
	}
	
	public void MenuGadgetAppear(int ID)
	{
		Vector3 temp=Menu.Menu_Plane.position;
		temp.z-=5;
		Gadget[ID].Menu_Gadget.position=temp;
	}
	public void MenuGadgetDisappear(int ID)
	{
		if (ID < Gadget.Length) 
		{
			// Enables this item's own scale plane.
			Gadget[ID].ScaleCameraPlane.gameObject.SetActive(true);
		}
		Vector3 temp=Gadget[ID].Menu_Gadget.position;
		temp.y+=1000;
		Gadget[ID].Menu_Gadget.position=temp;		
		if(Gadget[ID].HasAnimation==false)
		{
			temp=Gadget[ID].Gadget_After_Event.position;
			temp.y-=100;
			Gadget[ID].Gadget_After_Event.position=temp;			
			temp=Gadget[ID].Event_Gadget.position;
			temp.y+=100;
			Gadget[ID].Event_Gadget.position=temp;
			if(Gadget[ID].Event_Gadget.tag=="Code")
			{						
				temp=Gadget[ID].Event_Gadget.position;
				temp.y+=100;
				Gadget[ID].Event_Gadget.position=temp;		
			}
		}
		else
		if(Gadget[ID].Event_Gadget.tag!="Code")
		{
			Gadget[ID].GadgetAnimation.Play();
		}
		if(Gadget[ID].HasSound)
			Gadget[ID].GadgetSound.Play();

		if(ID<Gadget.Length-1)
		{
			ID++;			
			temp=Gadget[ID].Gadget.position;
			temp.y-=100;
			Gadget[ID].Gadget.position=temp;		
		}	

		else
		{			
			// The last item starts the ending: camera turn at 1 s, key deletion at 3 s,
			// congratulation at 6 s; WasInPrison is set at once and registerFlurry receives 99.
			Menu.SetPause=true;
			CameraMove.MovingCamera=false;
			Invoke("CameraMoveToDoor",1);
			Invoke("DeletePlayerPrefs",3);
			Invoke("CongratulationScreenOn",6);

			PlayerPrefs.SetInt("WasInPrison",1);
			int LevelStatus=99;
			GameObject.Find("GameFunctions").SendMessage("registerFlurry",LevelStatus);


		}
		try{
		// ID may already point at the next item here; an interstitial is requested below 15, and
		// errors from a missing controller are swallowed.
		if(ID<15)
			GameObject.Find("GleyAdsController").SendMessage("showInterstitial");	
		}catch{
		}
	}
	void NewLevel()
	{       
		int idx = SceneManager.GetActiveScene().buildIndex;

		// Build indices 13, 20 and 21 return to "Main"; any other index shows an interstitial and
		// loads the following scene.
		if (idx != 20 && idx != 13 && idx != 21)
		{

			GameObject.Find("GleyAdsController").SendMessage("showInterstitial");
			SceneManager.LoadScene (idx + 1);
		}
		else
		{
			SceneManager.LoadScene ("Main");
		}
	}
	void Loading()
	{
		LoadingText.gameObject.SetActive(true);
	}
	void CongratulationScreenOn()
	{
		print("CongratulationScreenOn");
		CongratulationScreen.SetActive(true);
	}

	void CameraMoveToDoor()
	{		
		PauseButton.gameObject.SetActive(false);
		Menu.BackButton.gameObject.SetActive(false);
		Menu.HintButton.SetActive(false);
		LevelEnding=true;
	}
	void Update()
	{					
		if(LevelEnding)
		{			
			// Once the rotation is within 1 degree, the next frame plays the door animation a
			// single time.
			MCamera.rotation=Quaternion.Lerp(MCamera.rotation,EndCameraRotation,Time.deltaTime*3);	
			if(Quaternion.Angle(MCamera.rotation,EndCameraRotation)<1)
			{

				LevelEnding=false;						
				CameraMoving=true;
			}
		}
		else
		if(CameraMoving)
		{
			DoorAnimation.Play();
			CameraMoving=false;

		}
	}
}
