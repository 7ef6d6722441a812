/*
 * Drops this object 5 units in world Y each time OpenItemWithEvent.OpenEvent comes from
 * Windows0bjCrewBath, whether it opened or closed.
 */
using UnityEngine;

public class SteamDissapearingFile : MonoBehaviour 
{


	// Use this for initialization
	void Awake () 
    {
	
	}

    void Start()
    {

    }

    void OnEnable()
    {
        OpenItemWithEvent.OpenEvent += OpenItemWithEventOnOpenEvent;
    }

    void OnDisable()
    {
        OpenItemWithEvent.OpenEvent -= OpenItemWithEventOnOpenEvent;
    }

    void OpenItemWithEventOnOpenEvent(bool onoff, bool fast, string sendername)
    {
        if (sendername != "Windows0bjCrewBath") return;

        // Transform.position returns a Vector3 struct copy, so the change is made on a local and
        // assigned back.
        Vector3 v = transform.position;
        v.y -= 5;
        transform.position = v;
    }
}
