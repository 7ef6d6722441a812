/*
 * Finds the gesture input object under any of three names, tried in order, and toggles it.
 * disableFingerGestures caches the object it deactivates because GameObject.Find does not return
 * inactive objects. enableFingerGestures then reactivates that cached reference and does nothing
 * if nothing was disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class enableDisableFingerGestures : MonoBehaviour
{
	private GameObject fingerGestures;

	public virtual void  disableFingerGestures (){
		GameObject tempGO = GameObject.Find("FingerGestures");
		
		if(tempGO==null)
			tempGO = GameObject.Find("_FingerGestureObj");
		
		if(tempGO==null)
			tempGO = GameObject.Find("!!FingerGestureObj");
		
		if(tempGO!=null)
		{
			fingerGestures = tempGO;
			fingerGestures.SetActive(false);
		}
	}

	public virtual void  enableFingerGestures (){
		if(fingerGestures != null)
		{
			fingerGestures.SetActive(true);
		}
	}

	public virtual GameObject  findFingerGesturesObj (){
		
		GameObject tempGO = GameObject.Find("FingerGestures");
		
		if(tempGO==null)
			tempGO = GameObject.Find("_FingerGestureObj");
		
		if(tempGO==null)
			tempGO = GameObject.Find("!!FingerGestureObj");
		
		return tempGO;
	}
}
