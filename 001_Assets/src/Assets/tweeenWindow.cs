/*
 * Pops a window open and closed with iTween scale tweens while hiding other objects. show records
 * each disableGO object's active state and deactivates it; hide shrinks the window, and hide2 then
 * deactivates it and restores the recorded states. Optional message names are sent to this object
 * after showing and after hiding.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class tweeenWindow : MonoBehaviour
{
	public GameObject tweenGO;

	public GameObject[] disableGO;

	private bool[] disableGOState;

	public string onShowFunc = string.Empty;

	public string onHideFunc = string.Empty;

	public virtual void Start()
	{
		// Start must run before show, since the loops use this array's length.
		disableGOState = new bool[disableGO.Length];
	}

	public virtual void show()
	{
		tweenGO.SetActive(true);
		tweenGO.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		iTween.ScaleTo(tweenGO, new Hashtable { { "scale", Vector3.one }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeOutBack" } });
		for (int i = 0; i < disableGOState.Length; i++)
		{
			disableGOState[i] = disableGO[i].activeInHierarchy;
			disableGO[i].SetActive(false);
		}
		if (onShowFunc != string.Empty)
		{
			gameObject.SendMessage(onShowFunc);
		}
	}

	public virtual void hide()
	{
		// hide2 is called by iTween only when this 0.3 second shrink completes, so the window
		// stays visible while it animates.
		iTween.ScaleTo(tweenGO, new Hashtable { { "scale", new Vector3(0.1f, 0.1f, 0.1f) }, { "time", 0.3f }, { "islocal", true }, { "easetype", "easeInQuad" }, { "oncompletetarget", gameObject }, { "oncomplete", "hide2" } });
	}

	public virtual void hide2()
	{
		tweenGO.SetActive(false);
		for (int i = 0; i < disableGOState.Length; i++)
		{
			disableGO[i].SetActive(disableGOState[i]);
		}
		if (onHideFunc != string.Empty)
		{
			gameObject.SendMessage(onHideFunc);
		}
	}
}
