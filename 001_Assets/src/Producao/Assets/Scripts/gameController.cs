/*
 * Scene bootstrap. Awake creates the shared UIRoot from its prefab only when none exists, so the
 * GUI is not duplicated.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class gameController : MonoBehaviour
{
	public GameObject prefab_UIRoot; // in IN inspector, drag the GUI prefab here.

	public virtual void  Awake (){
		GameObject newGO = null;
		if(GameObject.Find("UIRoot")==null)
		{
			newGO = (GameObject)Instantiate(prefab_UIRoot, Vector3.zero, Quaternion.identity);
			newGO.name = "UIRoot";
			
			//iPhone
			if((float)Screen.width / Screen.height < 1.4f)
			{
				//Adjust close button
				newGO = GameObject.Find("Panel-Purchase/Button-Close");
				if(newGO!=null)
				{
					Vector3 tempPos = newGO.transform.localPosition;
					tempPos.x = 390;
					newGO.transform.localPosition = tempPos;
				}
			}
		}
	}

	public virtual void  Start (){
		// Start moves the loading panel off-screen to y -5000, shows the social panel and hides
		// the hint helper through SendMessage, so those objects must already exist.
		Vector3 temp = GameObject.Find("Panel-loading").transform.localPosition;
		temp.y = -5000;
		GameObject.Find("Panel-loading").transform.localPosition = temp;

		GameObject.Find("Panel-Social").SendMessage("showHideSocial",true);


		GameObject.Find("Hints").SendMessage("showHideHelper",false);
	}

	public virtual void  loadLevel (int lvl){
		SceneManager.LoadScene (lvl);
	}
}
