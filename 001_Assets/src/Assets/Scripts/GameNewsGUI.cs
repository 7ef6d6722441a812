/*
 * Drives the news panel and its corner icon: Awake anchors the icon, showNews and
 * iconButtonPressed animate the panel in with iTween, and the yes and no buttons hide it again.
 * The panel is hidden by moving it to y 5000 rather than deactivating it, and shown by moving it
 * back to 0. Optional callbacks on callFuncGO run before the panel opens and after it closes, and
 * the static state of GameNews decides whether the icon may appear.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameNewsGUI : MonoBehaviour
{
    public GameObject		gameNewsGO;
    public GameObject		gameNewsIconGO;
    public iconLocation		gameNewsiconLocation;

    public string			callFuncBeforeAd = string.Empty;
	public string			callFuncAfterAd = string.Empty;
	public GameObject		callFuncGO;
	
	/// <summary>
	/// Horizontal inset added to the icon's anchors; it stays 0 except at one screen width.
	/// </summary>
	private int				xOffset = 0;
	
	void Awake ()
	{
		// iPhoneX
		if (Screen.width == 2436)
			xOffset = 80;
		
		// The anchors form a 120-unit box whose outer edge reaches 10 units past the screen edge;
		// bottom corners, for example, span from -10 to 110 above the bottom.
		if (gameNewsiconLocation == iconLocation.BottomRight || gameNewsiconLocation == iconLocation.BottomLeft) {
			gameNewsIconGO.GetComponent<UIWidget>().topAnchor.Set(0, 110);
			gameNewsIconGO.GetComponent<UIWidget>().bottomAnchor.Set(0, -10);
		} else if (gameNewsiconLocation == iconLocation.TopRight || gameNewsiconLocation == iconLocation.TopLeft) {
			gameNewsIconGO.GetComponent<UIWidget>().topAnchor.Set(1, 10);
			gameNewsIconGO.GetComponent<UIWidget>().bottomAnchor.Set(1, -110);
        }
		
		if (gameNewsiconLocation == iconLocation.BottomRight || gameNewsiconLocation == iconLocation.TopRight) {
			// Example with xOffset 80: right corners span from -200 to -80 relative to the right
			// edge, left corners from 70 to 190.
			gameNewsIconGO.GetComponent<UIWidget>().leftAnchor.Set(1, -120 - xOffset);
			gameNewsIconGO.GetComponent<UIWidget>().rightAnchor.Set(1, 0 - xOffset);
		} else if (gameNewsiconLocation == iconLocation.BottomLeft || gameNewsiconLocation == iconLocation.TopLeft) {
			gameNewsIconGO.GetComponent<UIWidget>().leftAnchor.Set(0, -10 + xOffset);
			gameNewsIconGO.GetComponent<UIWidget>().rightAnchor.Set(0, 110 + xOffset);
        }
    }

    public void yesButtonPressed ()
	{
        gameNewsGO.transform.localPosition = new Vector3 (gameNewsGO.transform.localPosition.x, 5000, gameNewsGO.transform.localPosition.z);
        gameNewsIconGO.SetActive (false);
		if (GameNews.newgameurl != string.Empty) {
            // Clearing the stored show count stops automatic displays on later launches once the
            // player has followed the link.
            PlayerPrefs.SetInt("gamenewsshow", 0);
            PlayerPrefs.Save();
			Application.OpenURL (GameNews.newgameurl);
        }
			
		checkCallFuncAfter ();
	}

    public void noButtonPressed ()
    {
		gameNewsGO.transform.localPosition = new Vector3 (gameNewsGO.transform.localPosition.x, 5000, gameNewsGO.transform.localPosition.z);
		
		// Declining leaves the icon available, subject to the checks in showGameNewsIcon.
		showGameNewsIcon ();
		
		checkCallFuncAfter ();
    }
	
	public void showNews ()
	{
		checkCallFuncBefore ();
		gameNewsGO.transform.localPosition = new Vector3 (gameNewsGO.transform.localPosition.x, 0, gameNewsGO.transform.localPosition.z);

        gameNewsGO.transform.localScale = new Vector3 (3f, 3f, 1f);
        // The panel shrinks from triple size to normal in 0.95 s, then showEffect is called on
        // this object.
        iTween.ScaleTo (gameNewsGO, new Hashtable () {
            {"scale", Vector3.one},
            {"time", 0.95f},
            {"islocal", true},
            {"easetype", "easeInCubic"},
            {"oncomplete", "showEffect"},
            {"oncompletetarget", gameObject}
        });
	}	

    public void showEffect ()
	{
        // Forwards to the persistent GameNews, which holds the effect prefab.
        GameObject.Find ("GameNews-Persistent").GetComponent<GameNews> ().showEffect ();
    }

    public void showGameNewsIcon ()
    {
        if (GameNews.loadContentStatus == "ready" && GameNews.gamenewscampaignName != string.Empty)
		{
			// The icon appears only in the scene where GameNews became persistent.
			if (GameNews.gameNewsSceneNumStatic == UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex) {
				gameNewsIconGO.SetActive (true);
				gameNewsIconGO.transform.localScale = new Vector3 (0.1f, 0.1f, 1);
				iTween.ScaleTo (gameNewsIconGO, new Hashtable () {
					{"scale", Vector3.one},
					{"time", 0.95f},
					{"islocal", true},
					{"easetype", "easeOutBounce"}
				});
			}
		}
    }
	
	public void iconButtonPressed ()
	{
        checkCallFuncBefore ();

        // hideIcon deactivates the icon once its shrink finishes, while the panel pops up from a
        // tenth of its size.
        iTween.ScaleTo (gameNewsIconGO, new Hashtable () {
            {"scale", new Vector3 (0.1f, 0.1f, 1)},
            {"time", 0.6f},
            {"islocal", true},
            {"easetype", "easeInQuad"},
            {"oncomplete", "hideIcon"},
            {"oncompletetarget", gameObject}
        });
		
		gameNewsGO.transform.localPosition = new Vector3 (gameNewsGO.transform.localPosition.x, 0, gameNewsGO.transform.localPosition.z);

        gameNewsGO.transform.localScale = new Vector3 (0.1f, 0.1f, 1);
        iTween.ScaleTo (gameNewsGO, new Hashtable () {
            {"scale", Vector3.one},
            {"time", 0.5f},
            {"islocal", true},
            {"easetype", "easeOutBack"}
        });
    }

    public void hideIcon ()
    {
        gameNewsIconGO.SetActive (false);
    }

    public void checkCallFuncBefore ()
	{
		// An der Stelle kann die Runner Scene informiert werden, dass alle Bewegungen auf Stop und Aktionen aufs verbot gesetzt werden.
		if (callFuncGO != null) {
			// SendMessage calls the named method on callFuncGO's components; an empty name or a
			// missing object skips the call.
			if (callFuncBeforeAd != string.Empty)
				callFuncGO.SendMessage (callFuncBeforeAd);
		}
    }

	public void checkCallFuncAfter ()
	{
		// An der Stelle kann die Runner Scene informiert werden, dass es nach dem GameNews Ad wieder weiter geht.
		if (callFuncGO != null) {
			if (callFuncAfterAd != string.Empty)
				callFuncGO.SendMessage (callFuncAfterAd);
		}
	}	
}
