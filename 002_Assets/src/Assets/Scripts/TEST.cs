/*
 * Logs a converted test string; checkString copies each character but turns code 160, a
 * non-breaking space, into an ordinary space.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class TEST : MonoBehaviour {

	// Use this for initialization
	void Start () {
	 		
		string label = checkString ("abcdef");
		Debug.Log ("XXXXXX: " + label);
	}
	
	private string checkString(string s)
	{
		string outString = string.Empty;
		int intValue;
		for (int j = 0; j < s.Length; j++) {
			intValue = Convert.ToInt32 (s [j]);
			if (intValue == 160) {
				outString += " ";
			} else {
				outString += s [j];
			}
		}
		
		Debug.Log ("TTTTTT: " + outString);
		return outString;
	}
}
