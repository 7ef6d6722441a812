/*
 * Asks whether to quit the game. open runs when called directly, or from Update when Escape is
 * pressed while enableEscapeKeyChk is set, and it shows and grows the dialog. Yes quits the
 * application. No shrinks the dialog, and when the tween completes it hides the game buttons and
 * the dialog, then notifies the caller's method with no argument. The game_N handlers open a store
 * page for the bundle id at index N.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RequesterQuitGame : MonoBehaviour
{
	private GameObject returnGO;
	private string returnFunc;
	
	public bool	enableEscapeKeyChk;
	
	public GameObject requesterGO;
	public GameObject[] gameGO;
	public string[] GameBundleId;
	
	private bool[] canShow;
	private int canShowCount;
	
	public RequesterQuitGame() {
		returnFunc = string.Empty;
		enableEscapeKeyChk = true;
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		canShowCount = GameBundleId.Length;
		canShow = new bool[GameBundleId.Length];
		
		
		for(int i = 0; i < GameBundleId.Length; i++) {
			canShow[i] = true;	
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(enableEscapeKeyChk && Input.GetKeyDown(KeyCode.Escape)) {
			// The empty table leaves "Go" null, so no callback is made when a dialog opened by
			// Escape closes.
			open(new Hashtable());
		}
	}
	
	public virtual void open(Hashtable@params) 
	{		
		this.returnGO = (GameObject)@params["Go"];
		this.returnFunc = (string)@params["Func"];
		// Normalised so that the empty-string check in endCloseRequester works when no "Func" was
		// given.
		if(returnFunc == null) returnFunc = string.Empty;
		
		requesterGO.SetActive(true);
		
		gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		iTween.ScaleTo(gameObject, new Hashtable(){{"scale", Vector3.one},{"time", 0.6f},{"islocal",true},{"easetype", "easeOutBack"}});
	}
	
	public virtual void hideGames() 
	{
		// Loops over GameBundleId, so gameGO needs at least as many entries.
		for(int i = 0; i < GameBundleId.Length; i++) {
			gameGO[i].SetActive(false);
		}
	}
		
	public virtual void buttonYesPressed() 
	{
		Application.Quit();
	}
	
	public virtual void buttonNoPressed() 
	{	
		closeRequester();
	}
	
	public virtual void closeRequester() 
	{	
		iTween.ScaleTo(gameObject, new Hashtable(){{"scale", new Vector3(0.1f, 0.1f, 0.1f)},{"time", 0.3f},{"islocal",true},{"easetype", "easeInQuad"},{"oncompletetarget", gameObject},{"oncomplete", "endCloseRequester"}});
	}
	
	public virtual void endCloseRequester()
	{
		hideGames();
		requesterGO.SetActive(false);
		if(returnGO != null && returnFunc != string.Empty) {
			returnGO.SendMessage(returnFunc);
		}
	}
	
	public virtual void gameButtonPressed(string gameId) 
	{
		// The string is parsed back to an index into GameBundleId, so "2" selects its third entry.
		int i = int.Parse(gameId);
		Application.OpenURL("market://details?id=" + GameBundleId[i]);
	}
		
	public virtual void game_0() 
	{
		gameButtonPressed("0");
	}
				
	public virtual void game_1() 
	{
		gameButtonPressed("1");
	}
	
	public virtual void game_2() 
	{
		gameButtonPressed("2");
	}
	
	public virtual void game_3() 
	{
		gameButtonPressed("3");
	}
}
