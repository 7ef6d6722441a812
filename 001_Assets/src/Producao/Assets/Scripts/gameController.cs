using System;
using UnityEngine;

[Serializable]
public class gameController : MonoBehaviour
{
	public GameObject prefab_UIRoot; // in IN inspector, drag the GUI prefab here.

	public virtual void  Awake (){
		GameObject newGO = null;
		if(GameObject.Find("UIRoot")==null)
		{
			newGO = (GameObject)(MonoBehaviour.Instantiate(prefab_UIRoot, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity));
			newGO.name = "UIRoot";
			
			//iPhone
			if((float)Screen.width / Screen.height < 1.4f)
			{
				//Adjust close button
				newGO = GameObject.Find("Panel-Purchase/Button-Close");
				if(newGO!=null)
				{
					int x = 390;
					Vector3 tempPos = newGO.transform.localPosition;
					tempPos.x = x;
					newGO.transform.localPosition = tempPos;
				}
			}
		}
	}

	public virtual void  Start (){
		GameObject testGO = null;

		int z = -5000;
		Vector3 temp = GameObject.Find("Panel-loading").transform.localPosition;
		temp.y = z;
		GameObject.Find("Panel-loading").transform.localPosition = temp;

		GameObject.Find("Panel-Social").SendMessage("showHideSocial",true);


		GameObject.Find("Hints").SendMessage("showHideHelper",false);

		return;
	}

	public virtual void  loadLevel (int lvl){
		UnityEngine.SceneManagement.SceneManager.LoadScene (lvl);
	}
}
