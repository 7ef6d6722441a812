/*
 * Every Unity lifecycle method here is empty, so it has no effect.
 */
using UnityEngine;

public class addBubbles : MonoBehaviour {


    
	void Awake () {

	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        
    }
}
