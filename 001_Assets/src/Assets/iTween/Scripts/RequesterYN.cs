/*
 * Shows a yes/no dialog. open sets the header and text, records the callback object and method
 * name, sizes the background found under RequesterYesNo, toggles the backdrop and grows the dialog
 * in. Yes sends true and No sends false to the callback. Both then shrink the dialog, and the
 * tween's completion hides the dialog and the backdrop.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RequesterYN : MonoBehaviour
{
	private GameObject returnGO;
	private string returnFunc;
	
	public GameObject requesterGO;
	
	public UILabel headerText;
	public UILabel infoText;
	
	public GameObject blackBG;
	
	public RequesterYN() {
		returnFunc = string.Empty;
	}
	
	/// <summary>
	/// Text fields absent from the table keep whatever the previous open set. "Width" and "Height"
	/// must be boxed ints.
	/// </summary>
	public virtual void open(Hashtable@params) 
	{
		if(@params["Header"] != null) {
			headerText.text = (string)@params["Header"];
		}
		
		if(@params["Info"] != null) {
			infoText.text = (string)@params["Info"];
		}
		
		this.returnGO = (GameObject)@params["Go"];
		this.returnFunc = (string)@params["Func"];
		
		requesterGO.SetActive(true);
		
		GameObject dialogBG = GameObject.Find("RequesterYesNo/Sprite-BG");
		
		if(@params["Width"] != null && dialogBG != null) {
			dialogBG.GetComponent<UISprite>().width = (int)@params["Width"];
		}
		
		if(@params["Height"] != null && dialogBG != null) {
			dialogBG.GetComponent<UISprite>().height = (int)@params["Height"];
		}
		
		if(@params["BG"] != null) {
			blackBG.SetActive(true);
		}
		else {
			blackBG.SetActive(false);	
		}
		
		gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		iTween.ScaleTo(gameObject, new Hashtable(){{"scale", Vector3.one},{"time", 0.6f},{"islocal",true},{"easetype", "easeOutBack"}});
	}
	
	public virtual void buttonYesPressed() 
	{
		if(returnGO != null && returnFunc != string.Empty) {
			returnGO.SendMessage(returnFunc, true);
		}

		closeRequester();
	}
	
	public virtual void buttonNoPressed() 
	{
		if(returnGO != null && returnFunc != string.Empty) {
			returnGO.SendMessage(returnFunc, false);
		}

		closeRequester();
	}
	
	public virtual void closeRequester() 
	{	
		// iTween calls endCloseRequester by this name on the same object once the 0.3 second
		// shrink ends.
		iTween.ScaleTo(gameObject, new Hashtable(){{"scale", new Vector3(0.1f, 0.1f, 0.1f)},{"time", 0.3f},{"islocal",true},{"easetype", "easeInQuad"},{"oncompletetarget", gameObject},{"oncomplete", "endCloseRequester"}});
	}
	
	public virtual void endCloseRequester() 
	{
		blackBG.SetActive(false);
		requesterGO.SetActive(false);
	}

}
