/*
 * Turns the main camera with touch drags and moves it to and from a close-up plane. Start makes a
 * helper pivot object. Drags change the pivot's rotation, and Update eases the camera toward that
 * rotation. Update checks ScalingCamera first, then UscalingCamera; other code sets these flags to
 * send the camera to ScalePlane or back. P_Menu's MenuDragging, SetPause and Scaling flags block
 * drags, and Update sets Scaling as the camera nears the plane.
 */
using UnityEngine;

public class Camera_MoveTutorial : MonoBehaviour {
	
	public float MinY;
	public float MaxY;
	public PMenuTutorial P_Menu;
	Transform Pivot;
	Transform ScalePivot;
	public GameObject ScalePlane;
	Transform MainCamera;
	float speed=0.1f;
	Vector3 Camera_Angel;
	public bool UscalingCamera;
	public bool MovingCamera;
	public bool ScalingCamera;
	Quaternion EndRotation;
	
	void Start()
	{
		MainCamera=Camera.main.transform;
		GameObject TmpGObj = new GameObject();
		TmpGObj.name = "MyPIVOT";
		Pivot = TmpGObj.transform;
		Pivot.position=MainCamera.position;
		Pivot.rotation=MainCamera.rotation;
		// ScalePivot is the same transform as Pivot, so unscaling returns the camera to the pose
		// the drags last set.
		ScalePivot=Pivot;
	}
	
	void OnDragMain(DragGesture gesture)
	{
		if(!P_Menu.MenuDragging && !P_Menu.SetPause && !P_Menu.Scaling)
		{
			Camera_Angel = Pivot.eulerAngles;
			Camera_Angel += new Vector3(-gesture.DeltaMove.y * speed*0.5f, gesture.DeltaMove.x * speed, 0);
			
			// Euler x is read back in 0–360, so values above 200 are upward tilts. Pitch stays
			// within 0–30 down and 340–360 up: 35 becomes 30 and 300 becomes 340.
			if(Camera_Angel.x>30 && Camera_Angel.x<200)Camera_Angel.x=30;
			else if(Camera_Angel.x<340 && Camera_Angel.x>200)Camera_Angel.x=340;
			
			// Yaw is clamped the same way around 0. Values between MinY and 200 snap to MinY, and
			// values between 200 and MaxY snap to MaxY.
			if(Camera_Angel.y>MinY && Camera_Angel.y<200)Camera_Angel.y=MinY;
			else if(Camera_Angel.y<MaxY && Camera_Angel.y>200)Camera_Angel.y=MaxY;
			
			Pivot.eulerAngles = Camera_Angel;
			MovingCamera = true;
		}
	}
	
	void Update()
	{
		if(ScalingCamera)
		{
			// Lerping by deltaTime*5 closes part of the remaining gap each frame, so the move has
			// no fixed length and ends only through the distance and angle thresholds below.
			MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePlane.transform.rotation, Time.deltaTime * 5);
			MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePlane.transform.position, Time.deltaTime * 5);
			MovingCamera=false;
			UscalingCamera=false;
			
			// Scaling is set within 0.5 units, so drags stop before the camera fully arrives.
			if(Vector3.Distance(MainCamera.position,ScalePlane.transform.position)<0.5f)P_Menu.Scaling=true;
			if(Vector3.Distance(MainCamera.position,ScalePlane.transform.position)<0.1f && Quaternion.Angle(MainCamera.rotation,ScalePlane.transform.rotation)<0.1f)
			{
				ScalingCamera=false;
				P_Menu.BackButton.gameObject.SetActive(true);
			}
		}
		else
		{
			if(UscalingCamera)
			{
				MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, ScalePivot.rotation, Time.deltaTime * 5);
				MainCamera.position = Vector3.Lerp(MainCamera.position, ScalePivot.position, Time.deltaTime * 5);
				MovingCamera=false;
				if(Vector3.Distance(MainCamera.position,ScalePivot.position)<0.1f && Quaternion.Angle(MainCamera.rotation,ScalePivot.rotation)<0.1f)
				{
					UscalingCamera=false;
					MovingCamera = true;
					P_Menu.Scaling=false;
					// Snapping to the pivot rotation ends the easing exactly on target instead of
					// within 0.1 degrees.
					MainCamera.rotation=ScalePivot.rotation;
					Pivot.rotation=ScalePivot.rotation;
				}
			}
			else
			{
				if(MovingCamera && !P_Menu.Scaling)
				{
					MainCamera.rotation = Quaternion.Lerp(MainCamera.rotation, Pivot.rotation, Time.deltaTime * 5);
					if(Quaternion.Angle(MainCamera.rotation,Pivot.rotation)<0.1f)MovingCamera = false;
				}
			}
		}
	}
}
