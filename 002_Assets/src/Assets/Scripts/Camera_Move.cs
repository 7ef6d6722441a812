/*
 * Drives the main camera for a room with two standing positions and a zoom plane. Drags rotate a
 * hidden pivot object, not the camera, within pitch and yaw limits. Update then eases the camera
 * toward whichever target is active: the ScalePlane while ScalingCamera, ScalePivot while
 * UscalingCamera, the pivot's rotation while MovingCamera, and the other position's pivot during a
 * position change. Flags on Pleyer_Menu gate drags and zoom. In turn, this script sets the menu's
 * Scaling flag and shows or hides its hint and back buttons. Start builds the three pivots, so it
 * must run before any drag or change.
 */
using UnityEngine;

public class Camera_Move : MonoBehaviour {
	
	public float MinY;
	public float MaxY;
	public float MinY2;
	public float MaxY2;
	public Pleyer_Menu P_Menu;
	public Transform ScalePlane;
	Transform Pivot;
	Transform ScalePivot;
	Transform FirstPosPivot;
	Transform SecondPosPivot;
	Transform ChangePivot;
	Transform MainCamera;
	float speed=0.1f;
	/// <summary>
	/// MinY1 and MaxY1 keep the first position's yaw limits, because MinY and MaxY are overwritten
	/// with the second position's limits.
	/// </summary>
	float MinY1;
	float MaxY1;
	public bool FirstPos = true;
	public bool hint;
	public bool showhint;
	
	Vector3 Camera_Angel;
	public bool UscalingCamera;
	public bool MovingCamera;
	public bool ScalingCamera;
	bool CameraChangingPosition;
	
	public Vector3 SecondPosition;
	public Vector3 SecondPosAngle;
	
	void Start()
	{
		MinY1 = MinY;
		MaxY1 = MaxY;
		
		MainCamera=Camera.main.transform;
		
		GameObject TmpGObj = new GameObject();
		TmpGObj.name = "MyPIVOT";
		Pivot = TmpGObj.transform;
		Pivot.position=MainCamera.position;
		Pivot.rotation=MainCamera.rotation;
		// ScalePivot is the same Transform as Pivot, not a copy, so unzooming returns to wherever
		// drags and position changes last left Pivot.
		ScalePivot=Pivot;
		
		GameObject tmp1 = new GameObject();
		tmp1.name = "FirstPosPIVOT";
		FirstPosPivot = tmp1.transform;
		FirstPosPivot.position=MainCamera.position;
		FirstPosPivot.rotation=MainCamera.rotation;
		
		GameObject tmp2 = new GameObject();
		tmp2.name = "SecondPosPIVOT";
		SecondPosPivot = tmp2.transform;
		// The second position comes from inspector values; the first is wherever the camera stands
		// at Start.
		SecondPosPivot.position=SecondPosition;
		SecondPosPivot.eulerAngles=SecondPosAngle;
	}
	
	void OnDragMain(DragGesture gesture)
	{
		if(!P_Menu.MenuDragging && !P_Menu.SetPause && !P_Menu.Scaling)
		{
			Camera_Angel = Pivot.eulerAngles;
			// Vertical drag changes pitch at half the rate horizontal drag changes yaw.
			Camera_Angel += new Vector3(-gesture.DeltaMove.y * speed*0.5f, gesture.DeltaMove.x * speed, 0);
			
			// Euler angles read 0 to 360, so 200 splits the circle into just above zero and just
			// below. Pitch is held between 340 (that is, -20) and 30: 35 becomes 30, and 320
			// becomes 340.
			if(Camera_Angel.x>30 && Camera_Angel.x<200)Camera_Angel.x=30;
			else if(Camera_Angel.x<340 && Camera_Angel.x>200)Camera_Angel.x=340;
			
			// Yaw uses the same split: values past zero clamp to MinY and values below 360 clamp
			// to MaxY, so MinY is expected under 200 and MaxY above it.
			if(Camera_Angel.y>MinY && Camera_Angel.y<200)Camera_Angel.y=MinY;
			else if(Camera_Angel.y<MaxY && Camera_Angel.y>200)Camera_Angel.y=MaxY;
			
			Pivot.eulerAngles = Camera_Angel;
			MovingCamera = true;
		}
	}
	
	//Goes to the other position of the room (first <-> second), with that position's limits.
	public void CameraChangePosition()
	{
		// Ignored while a change is running, so a second tap cannot flip FirstPos again in
		// mid-move.
		if(CameraChangingPosition)return;
		
		FirstPos = !FirstPos;
		if(FirstPos)
		{
			ChangePivot = FirstPosPivot;
			MinY = MinY1;
			MaxY = MaxY1;
		}
		else
		{
			ChangePivot = SecondPosPivot;
			MinY = MinY2;
			MaxY = MaxY2;
		}
		CameraChangingPosition=true;
	}
	
	void Update()
	{
		//The hint zoom arrived last frame: the menu shows the arrow (and clears hint and showhint).
		if(showhint)
		{
			P_Menu.ShowHint();
		}
		
		// Zooming in waits while a position change runs, while the menu is paused, or while
		// SetTitan is set; in those cases the else branch runs instead.
		if(ScalingCamera && !CameraChangingPosition && !P_Menu.SetPause && !P_Menu.SetTitan)
		{
			MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePlane.rotation, Time.deltaTime * 5);
			MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePlane.position, Time.deltaTime * 5);
			MovingCamera=false;
			UscalingCamera=false;
			
			// Within 0.5 units the menu is already told it is scaling and the hint button is
			// hidden, before the final arrival at 0.1.
			if(Vector3.Distance(MainCamera.position,ScalePlane.position)<0.5f)
			{
				P_Menu.Scaling=true;
				P_Menu.HintButton.SetActive(false);
			}
			if(Vector3.Distance(MainCamera.position,ScalePlane.position)<0.1f && Quaternion.Angle(MainCamera.rotation,ScalePlane.rotation)<0.1f)
			{
				ScalingCamera=false;
				
				if(!P_Menu.Showing)
				{
					P_Menu.BackButton.gameObject.SetActive(true);
				}
				if(hint)
				{
					showhint=true;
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
				
				if(Vector3.Distance(MainCamera.position,ScalePivot.position)<0.1f && Quaternion.Angle(MainCamera.rotation,ScalePivot.rotation)<0.1f)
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
				if(MovingCamera && !P_Menu.Scaling && !CameraChangingPosition)
				{
					MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, Pivot.rotation, Time.deltaTime * 5);
					if(Quaternion.Angle(MainCamera.rotation,Pivot.rotation)<0.1f)MovingCamera = false;
				}
			}
		}
		
		// This runs after the branches above, which skip zoom-in and free rotation while a change
		// is in progress.
		if(CameraChangingPosition)
		{
			MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ChangePivot.rotation, Time.deltaTime * 5);
			MainCamera.position = Vector3.Lerp(MainCamera.position, ChangePivot.position, Time.deltaTime * 5);
			if(Vector3.Distance(MainCamera.position,ChangePivot.position)<0.1f && Quaternion.Angle(MainCamera.rotation,ChangePivot.rotation)<0.1f)
			{
				MainCamera.position = ChangePivot.position;
				// Copying the target to Pivot makes later drags, and an unzoom through ScalePivot,
				// start from the new position.
				Pivot.position = ChangePivot.position;
				Pivot.rotation = ChangePivot.rotation;
				CameraChangingPosition=false;
				MovingCamera=true;
			}
		}
	}
}
