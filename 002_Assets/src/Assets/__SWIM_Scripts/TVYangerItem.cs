/*
 * Enables its BoxCollider and shows OnScreen together when OlderItemOnOff gets true, and turns
 * both off when it gets false.
 */
using UnityEngine;

public class TVYangerItem : MonoBehaviour 
{
    public GameObject OnScreen;
    
    void Awake()
    {

    }

	// Use this for initialization
	void Start () 
    {
	
	}

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public void OlderItemOnOff(bool b)
    {
        GetComponent<BoxCollider>().enabled = b;
        OnScreen.SetActive(b);
    }
}
