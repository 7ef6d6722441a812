/*
 * Shows a menu dialog of up to six buttons built from a comma-separated string. open labels and
 * activates one scene button per item, hides the rest and sets the background height from the item
 * count. Each menuNPressed forwards its index to menuItem, which sends it to the caller's method,
 * while the exit button sends -1. How the dialog closes depends on the "CloseType" parameter,
 * which is kept between opens. Start must run before open, because it allocates the button and
 * name arrays.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RequesterMenu : MonoBehaviour
{
	private const int MAX_MENUS = 6;

	private GameObject returnGO;
	private string returnFunc;
	private string closeType;
	
	public GameObject requesterGO;
	
	public UILabel headerText;
	
   	private GameObject[] menuGO;
	private string[] menuNames;
	
	public RequesterMenu() {
		returnFunc = string.Empty;
		closeType = string.Empty;
	}
	
	public virtual void Start()
	{
		menuGO = new GameObject[MAX_MENUS];
		menuNames = new string[MAX_MENUS];
	}
	
	public virtual void open(Hashtable@params) 
	{
		
		if(@params["Header"] != null) {
			headerText.text = (string)@params["Header"];
		}
		
		this.returnGO = (GameObject)@params["Go"];
		this.returnFunc = (string)@params["Func"];
		string menuStr = (string)@params["Menu"];
		
		int i = 0;
		string[] menuItems = menuStr.Split(',');

		if(@params["CloseType"] != null) {
			closeType = (string)@params["CloseType"];
		}
			
		// The dialog is activated before the lookups because GameObject.Find returns only active
		// objects. Buttons that are found are cached and reused on later opens.
		requesterGO.SetActive(true);
		for(i = 0; i < MAX_MENUS; i++) {
			if(menuGO[i] == null) { 
				menuGO[i] = GameObject.Find("RequesterMenu/MenuItems/" + i);
			}
			menuGO[i].SetActive(false);
			menuNames[i] = string.Empty;
		}

		// More than six items overruns the arrays. An empty "Menu" string still yields one item
		// with an empty label.
		for(i = 0; i < menuItems.Length; i++) {
			menuNames[i] = menuItems[i];
			menuGO[i].SetActive(true);
			menuGO[i].GetComponentInChildren<UILabel>().text = menuItems[i];
		}
		
		GameObject dialogBG = GameObject.Find("RequesterMenu/Sprite-BG");
		
		if(@params["Width"] != null && dialogBG != null) {
			dialogBG.GetComponent<UISprite>().width = (int)@params["Width"];
		}
		
		// Two items give a height of 200, and each extra item adds 60, so four items give 320 and
		// one item gives 140.
		int sprH = 200 + (60 * (menuItems.Length - 2));
		
		if(dialogBG != null) {
			dialogBG.GetComponent<UISprite>().height = sprH;
		}
		
		gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		iTween.ScaleTo(gameObject, new Hashtable(){{"scale", Vector3.one},{"time", 0.6f},{"islocal",true},{"easetype", "easeOutBack"}});
	}
	
	public virtual void menu0Pressed() 
	{
		menuItem(0);
	}
				
	public virtual void menu1Pressed()
	{
		menuItem(1);
	}
	
	public virtual void menu2Pressed() 
	{
		menuItem(2);
	}
	
	public virtual void menu3Pressed()
	{
		menuItem(3);
	}
	
	public virtual void menu4Pressed() 
	{
		menuItem(4);
	}
	
	public virtual void menu5Pressed()
	{
		menuItem(5);
	}

	public virtual void menuItem(int menuId) 
	{
		if(returnGO != null && returnFunc != string.Empty) {
			returnGO.SendMessage(returnFunc, menuId);
		}
		
		closeRequester(false);
	}
	
	public virtual void exitButtonPressed() 
	{
		if(returnGO != null && returnFunc != string.Empty) {
			returnGO.SendMessage(returnFunc, -1);
		}

		closeRequester(true);
	}

	/// <summary>
	/// "Tween" always animates out, and an empty close type hides the dialog at once. Any other
	/// value closes it only when the exit button was pressed, which leaves the menu up after an
	/// item choice.
	/// </summary>
	public virtual void closeRequester(bool closeButtonPressed) 
	{	
		if(closeType == "Tween") {
			iTween.ScaleTo(gameObject, new Hashtable(){{"scale", new Vector3(0.1f, 0.1f, 0.1f)},{"time", 0.3f},{"islocal",true},{"easetype", "easeInQuad"},{"oncompletetarget", gameObject},{"oncomplete", "endCloseRequester"}});
		}
		else if(closeType == string.Empty || closeButtonPressed == true) {
			requesterGO.SetActive(false);
		}
	}

	public virtual void  endCloseRequester()
	{
		requesterGO.SetActive(false);
	}
}
