/*
 * Runs a tutorial level built as a chain of items, each picked up, shown in front of the camera,
 * placed on the menu plane and then used on its event object, which brings the next item into
 * play. Objects are hidden and revealed by shifting them up or down by fixed distances rather than
 * by deactivating them. State is shared with Menu through Showing, SetPause, Coding and
 * Gadget_Number. Using the last item stores progress in PlayerPrefs and starts a timed exit: a
 * blinking reader, the door, a camera glide in Update and a scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GadgetsListTutorial : MonoBehaviour
{
	[SerializeField]
	public GadgetTypeTutorial[] Gadget;
	public AudioSource TakeGadgetAudio;

	public TextMesh[] CodeText;
	public string CodeNumber;
	public Transform	CodePlane;
	public AudioSource  CodeClickAudio;

	public PMenuTutorial Menu;
	public Transform		MCamera;
	public TextMesh			GadgetName;
	public Transform 		LoadingText;
	public Transform 		KeyCard_Reader_green;
	public Transform		PauseButton;

	public Vector3		EndCameraPosition;
	public Vector3		EndAngle;
	private	Quaternion	EndCameraRotation;

	public Transform	ExitScalePlane;
	public AudioSource  DoorAudio;
	public Animation	DoorAnimation;
	private bool		LevelEnding;
	private bool		Blink;

	private string	CurrentLevel;

	void Start ()
	{
		// Converted once here so that Update can ease the camera toward this rotation.
		EndCameraRotation.eulerAngles = EndAngle;
		MCamera=Camera.main.transform;
		for (int i = 0; i < Gadget.Length; i++) {
			// Parenting each show model to the camera keeps it in view wherever the camera goes.
			Gadget[i].ShowGadet.parent=MCamera;
		}
	}

	public int GadgetsCount()
	{
		return Gadget.Length;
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
	public void ScalePlaneOnOff(int ID)
	{         
		// IDs at or past the end toggle the exit plane instead; with three items, ID 3 toggles
		// ExitScalePlane.
		if (ID < Gadget.Length) {
			if (Gadget [ID].ScaleCameraPlane.gameObject.activeSelf)
				Gadget [ID].ScaleCameraPlane.gameObject.SetActive (false);
			else
				Gadget [ID].ScaleCameraPlane.gameObject.SetActive (true);
		} else {
			if (ExitScalePlane.gameObject.activeSelf) {
				ExitScalePlane.gameObject.SetActive(false);
			} else
				ExitScalePlane.gameObject.SetActive(true);
		}
	}
	public void GadgetDisappear(int ID)
	{
		Vector3 temp=Gadget[ID].Gadget.position;
		// Hidden by a 1000-unit lift, so bringing it back means moving it down by the same amount.
		temp.y+=1000;
		Gadget[ID].Gadget.position=temp;
	}
	
	public void ShowGadget(int ID)
	{
		Menu.Showing=true;
		Gadget[ID].ShowGadet.GetComponent<Animation>().Play();
		// Falls back to the scene object's name when no display name is set.
		if (Gadget [ID].Gadget_Name != string.Empty)
			GadgetName.text = Gadget [ID].Gadget_Name;
		else
			GadgetName.text = Gadget [ID].Gadget.name;
		GadgetName.gameObject.SetActive (true);

	}
	public void ShowGadgetDisappear(int ID)
	{	
		TakeGadgetAudio.Play ();
		Vector3 temp=Gadget[ID].ShowGadet.position;
		temp.y+=100;
		Gadget[ID].ShowGadet.position=temp;		
		if(Gadget[ID].Event_Gadget.tag!="Code")
		Gadget[ID].ShowGadet.GetComponent<Animation>().Stop();
		GadgetName.gameObject.SetActive(false);
		Menu.Showing=false;
	}
	public void MenuGadgetAppear(int ID)
	{
		Vector3 temp=Menu.Menu_Plane.position;
		// Placed 5 units along negative z from the menu plane.
		temp.z-=5;
		Gadget[ID].Menu_Gadget.position=temp;
	}
	public void MenuGadgetDisappear(int ID)
	{
		// The next item's scale plane is enabled before this item is consumed.
		if (ID < Gadget.Length - 1)
		{
			Gadget[ID + 1].ScaleCameraPlane.gameObject.SetActive(true);
		}
		Vector3 temp=Gadget[ID].Menu_Gadget.position;
		temp.y+=1000;
		Gadget[ID].Menu_Gadget.position=temp;		
		// Without an animation, the after-event model drops 100 units and the event object rises
		// 100, or 200 in total when it is tagged "Code".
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
		// Lowering the next pickup by 100 units brings it into play; only the last item reaches
		// the level-end branch.
		if(ID<Gadget.Length-1)
		{
			ID++;			
			temp=Gadget[ID].Gadget.position;
			temp.y-=100;
			Gadget[ID].Gadget.position=temp;		
		}	
		else
		{	
			int LevelStatus=PlayerPrefs.GetInt("Level");
			// The level key is only ever raised, to 2, and the registerFlurry message then
			// receives 0.
			if(LevelStatus<2)
			{
				LevelStatus=2;
				PlayerPrefs.SetInt("Level",LevelStatus);
				GameObject.Find("GameFunctions").SendMessage("registerFlurry",LevelStatus-2);
			}
			// Timeline from now: blink every 0.5 s, camera glide at 2 s, loading text at 3.2 s,
			// scene load at 4 s.
			InvokeRepeating("ExitBlink",0,0.5f);
			Menu.SetPause=true;
			PauseButton.gameObject.SetActive(false);
			DoorAudio.Play();
			DoorAnimation.Play();
			Invoke("CameraMoveToDoor",2);
			Invoke("Loading",3.2f);
			Invoke("NewLevel",4);

		}
	}
	void ExitBlink()
	{
		Blink=!Blink;
		KeyCard_Reader_green.gameObject.SetActive(Blink);
	}
	void NewLevel()
	{	
		int idx=SceneManager.GetActiveScene().buildIndex;
		// Index 5 loads 6; index 11 or higher reloads the current scene.
		if (idx < 11) 
		{
			SceneManager.LoadScene (idx+1);
		}
		else
		{
			SceneManager.LoadScene (idx);
		}
	}
	void Loading()
	{
		LoadingText.gameObject.SetActive(true);
	}

	public void Coding(int num)
	{
		string temp= CodeText[num].text;
		// Convert.ToInt32 throws on non-numeric text; a digit of 9 becomes 10 and wraps to 0.
		int itemp=System.Convert.ToInt32(temp);
	
		itemp++;
		if (itemp==10) 
			itemp=0;
		temp=System.Convert.ToString(itemp);
		CodeText[num].text=temp;

		string str=CodeText[0].text+CodeText[1].text+CodeText[2].text;
		CodeClickAudio.Play();
		print("str="+str);
		// On a match, the dial plane is lifted away and the menu's current item is consumed by
		// MenuGadgetDisappear and then GadgetDisappear.
		if(CodeNumber==CodeText[0].text+CodeText[1].text+CodeText[2].text)
		{		
			Vector3	temp1=CodePlane.position;
			temp1.y+=1000;
			CodePlane.position=temp1;
			MenuGadgetDisappear(Menu.Gadget_Number);
			GadgetDisappear(Menu.Gadget_Number);
			Menu.Coding=false;
		}
	}
	void CameraMoveToDoor()
	{
		LevelEnding=true;
	}
	void Update()
	{		
		if(LevelEnding)
		{			
			// A Lerp factor of deltaTime*2 eases toward the end pose, and the glide stops once the
			// position is within 0.2 units, even if the rotation has not fully arrived.
			MCamera.rotation=Quaternion.Lerp(MCamera.rotation,EndCameraRotation,Time.deltaTime*2);	
			MCamera.position=Vector3.Lerp(MCamera.position,EndCameraPosition,Time.deltaTime*2);
			if(Vector3.Distance(MCamera.position,EndCameraPosition)<0.2f)
			{
				LevelEnding=false;
			}
		}
			
	}
}
/// <summary>
/// One item in the chain, filled in from the inspector; the Has flags decide whether the matching
/// animation or sound is used.
/// </summary>
[System.Serializable]
public class GadgetType1
{
	public Transform ScaleCameraPlane;
	public string   	Gadget_Name;
	public	Transform   	Gadget;
	public Transform    	ShowGadet;
	public Transform   	Menu_Gadget;
	public Transform   	Event_Gadget;
	public Transform    	Gadget_After_Event;
	public bool				HasAltenativeEvent;
	public	Transform		Altenative_Event_Gadget;
	public bool				HasAnimation;
	public Animation		GadgetAnimation;
	public bool				HasSound;
	public AudioSource		GadgetSound;
	public bool				GadgetUsed;
}
