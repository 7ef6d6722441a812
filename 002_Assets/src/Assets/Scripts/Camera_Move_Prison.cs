/*
 * Controls the camera on the prison levels. Drags turn a helper pivot, Update eases the main
 * camera toward it, and flags set by other code send the camera to ScalePlane and back or slide it
 * to ElsePivot. Update checks ScalingCamera, then UscalingCamera, then plain pivot following.
 * After that it handles, on its own, the position change started by CameraChangePosition. P_Menu
 * flags block drags and scaling, and the scaling steps hide or show P_Menu's hint and back
 * buttons.
 */
using UnityEngine;

public class Camera_Move_Prison : MonoBehaviour {
	
	public float MinY;
	public float MaxY;
	public float MinY1;
	public float MaxY1;
	public float MinY2;
	public float MaxY2;
	public Pleyer_Menu_Prison P_Menu;
	public Transform ScalePlane;
	Transform Pivot;
	Transform FirstPosPivot;
	Transform SecondPosPivot;
	public Transform ElsePivot;
	public Transform ScalePivot;
	Transform MainCamera;
	float speed=0.1f;
	public bool FirstPos = true;
	public bool hint;
		
	public bool showhint;
	
	Vector3 Camera_Angel;
	public bool UscalingCamera;
	public bool MovingCamera;
	public bool ScalingCamera;
	public bool CameraChangingPosition;
	Quaternion SecondRotation;
	
	public Vector3 SecondPosition;
	public Vector3 SecondPosAngle;
	public GameObject Tmp;
	
	void Start()
	{	
		
		// MinY1 and MaxY1 replace the yaw limits only when both are nonzero; if either is zero,
		// the inspector MinY and MaxY stay.
		if(MinY1!=0 && MaxY1!=0)
		{
			MinY = MinY1;
			MaxY = MaxY1;
		}
		
		MainCamera=Camera.main.transform;
				
		Tmp = new GameObject();
		GameObject tmp6 = new GameObject();
		Tmp.name = "MyPIVOT";
		Pivot = Tmp.transform;
		// ElsePivot is replaced here by a new empty object, so a position change moves the camera
		// to wherever that object is placed afterwards.
		ElsePivot = tmp6.transform;
		Pivot.position=MainCamera.position;
		Pivot.rotation=MainCamera.rotation;
		ScalePivot=Pivot;
	}
	
	void OnDragMain(DragGesture gesture)
	{
		if(!P_Menu.MenuDragging && !P_Menu.SetPause && !P_Menu.Scaling)
		{
			Camera_Angel = Pivot.eulerAngles;
			Camera_Angel += new Vector3(-gesture.DeltaMove.y * speed*0.5f, gesture.DeltaMove.x * speed, 0);
			
			// The downward pitch limit here is 45: x of 50 becomes 45, and 250 becomes 340.
			if(Camera_Angel.x>45 && Camera_Angel.x<200)Camera_Angel.x=45;
			else if(Camera_Angel.x<340 && Camera_Angel.x>200)Camera_Angel.x=340;
			
			if(Camera_Angel.y>MinY && Camera_Angel.y<200)Camera_Angel.y=MinY;
			else if(Camera_Angel.y<MaxY && Camera_Angel.y>200)Camera_Angel.y=MaxY;
			
			Pivot.eulerAngles = Camera_Angel;
			MovingCamera = true;
		}
	}
	
	public void CameraChangePosition()
	{		
			CameraChangingPosition=true;
	}
	
	void Update()
	{		
		// Scaling waits while the camera changes position, the game is paused or SetTitan is on;
		// in those cases the else branch runs instead.
		if(ScalingCamera && !CameraChangingPosition && !P_Menu.SetPause && !P_Menu.SetTitan)
		{
			
			MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePlane.rotation, Time.deltaTime * 5);
			MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePlane.position, Time.deltaTime * 5);
			MovingCamera=false;
			UscalingCamera=false;
			
			if(Vector3.Distance(MainCamera.position,ScalePlane.position)<0.5f)
			{
				
				P_Menu.Scaling=true;
				P_Menu.HintButton.SetActive(false);	
			}
			if(Vector3.Distance(MainCamera.position,ScalePlane.position)<0.1f && Quaternion.Angle(MainCamera.rotation,ScalePlane.rotation)<0.1f)
			{
				
				ScalingCamera=false;
				
							
				if(P_Menu.HintButton.activeSelf)
				{
					P_Menu.HintButton.SetActive(false);
				}
				
				  // On arrival the back button appears only when P_Menu is not showing an item.
				  if(!P_Menu.Showing)
					{
						P_Menu.BackButton.gameObject.SetActive(true);
					}
			
				
				
			}
		}
		else
		{			
			if(UscalingCamera)
			{
				
				MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePivot.rotation, Time.deltaTime * 5);
				MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePivot.position, Time.deltaTime * 5);
				MovingCamera=false;
				
				
				if(P_Menu.BackButton.gameObject.activeSelf)
				{
					P_Menu.BackButton.gameObject.SetActive(false);
				}
				
				
				// The return uses a looser 0.2 distance threshold than the 0.1 used toward the
				// plane.
				if(Vector3.Distance(MainCamera.position,ScalePivot.position)<0.2f && Quaternion.Angle(MainCamera.rotation,ScalePivot.rotation)<0.1f)
				{
					UscalingCamera=false;
					MovingCamera = true;
					P_Menu.Scaling=false;
					MainCamera.rotation=ScalePivot.rotation;
					Pivot.rotation=ScalePivot.rotation;
					
					
					if(!P_Menu.HintButton.activeSelf)
					{
						P_Menu.HintButton.SetActive(true);
					}
				}
			}
			else
			{
				// Pivot following is skipped during a position change, so this rotation lerp does
				// not run alongside the move below.
				if(MovingCamera && !P_Menu.Scaling && !CameraChangingPosition)
				{
					MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, Pivot.rotation, Time.deltaTime * 5);
					if(Quaternion.Angle(MainCamera.rotation,Pivot.rotation)<0.1f)MovingCamera = false;
				}
			}
		}
		
		if(CameraChangingPosition)
		{
		
		MainCamera.position = Vector3.Lerp(MainCamera.position, ElsePivot.position, Time.deltaTime * 5);
				if(Vector3.Distance(MainCamera.position,ElsePivot.position)<0.1f)
				{
					
					// Copying the arrived pose into Pivot makes later drags start from the new
					// place instead of pulling the camera back.
					Pivot.position = MainCamera.position;
					Pivot.rotation = MainCamera.rotation;
					CameraChangingPosition=false;
					MovingCamera=true;
				}
		}
	}
	
	
	
}
