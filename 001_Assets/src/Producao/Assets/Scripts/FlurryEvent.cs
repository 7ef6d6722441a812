/*
 * Sends a named custom analytics event when registerEvent is called; at Start it logs an error
 * naming the object as parent/name if no event name was set.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;

[Serializable]
public class FlurryEvent : MonoBehaviour
{
	public string eventName = string.Empty;
	
	public virtual void  Start (){
		
		GameObject parentGo = null;
		if(transform.parent!=null)
			parentGo = transform.parent.gameObject;
		string errMsg = string.Empty;
		if(parentGo!=null)
			errMsg = parentGo.name + "/";
		errMsg = errMsg + gameObject.name;
		
		if(eventName==string.Empty)
			Debug.LogError("eventName not entered in GO: "+ errMsg);
	}
	
	public virtual void  registerEvent (){
		Debug.Log("Event: "+ eventName);
		
		Analytics.CustomEvent(eventName);
	}
}
