/*
 * Keeps one persistent object that downloads a JSON promotion config and its image from a server,
 * caches both in PlayerPrefs and a PNG file, and fills the news panel in the scene where it
 * started. Start restores cached values and launches checkShowNewGame, which runs
 * checkNewCampaignExist and then getTexture one after the other, waiting on the shared static
 * loadContentStatus between them. setGameNewsAdText and setGameNewsTexture push text and image
 * into the UI, and showCampaign or GameNewsGUI decide whether the full panel or only the icon
 * appears. OnLevelWasLoaded repeats that setup whenever the starting scene is loaded again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NiceJson;

[System.Serializable]
public class GameNews : MonoBehaviour
{
	/// <summary>
	/// Launch counter; it stays 0 on the very first launch because Start only adds one when a
	/// stored value exists, so showCampaign skips that launch.
	/// </summary>
	private int				bootups = 0;
	/// <summary>
	/// Remaining automatic panel displays, taken from the config's show value and decremented in
	/// showCampaign.
	/// </summary>
	private int				gamenewsShowCount = 0;
	private string			pathToImage;
	
	private string			serverUrl = "https://games.example/progs/gamenews/";

	public AudioSource		smashAudio;	
	public GameObject		holyEffectPrefab;

	public bool				useExternTrigger = false;
	public bool				TESTMode = false;

    public static string    gamenewscampaignName = string.Empty;
    public static string    newgameurl = string.Empty;
    /// <summary>
    /// Shared between the coroutines and GameNewsGUI; checkShowNewGame sets it to loading before
    /// each step, and the step itself writes ready or failed.
    /// </summary>
    public static string    loadContentStatus = string.Empty; // loading, ready, failed, cancelled

    private string          yesButton = string.Empty;
	private string			noButton = string.Empty;
	private string			gamenewsTitle = string.Empty;
	private string			gamenewsDescription = string.Empty;

	private Texture2D		myTexture;

	private GameObject		NGUICamera;
	private GameObject		gameNewsIconGO;
	
	private bool			showedAdThisSession = false;
    /// <summary>
    /// 999 means no scene is recorded; only the instance that becomes persistent in Awake stores
    /// its build index here.
    /// </summary>
    private int             gameNewsSceneNum = 999;
	
	[System.NonSerialized]
    public static int gameNewsSceneNumStatic = 0;
	
    void Awake ()
	{
		// The first instance renames itself so that later copies loaded with other scenes find it
		// and destroy themselves, leaving a single one.
		if (GameObject.Find("GameNews-Persistent") == null) {			
			gameObject.name	= "GameNews-Persistent";
			
			gameNewsSceneNum = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
			gameNewsSceneNumStatic = gameNewsSceneNum;
			
            DontDestroyOnLoad (gameObject);
        } else {
            Destroy (gameObject);
        }
	}

    void Start ()
	{
		if (TESTMode)
			Debug.LogError("GameNews: TESTMODE IS ON!!!");

        myTexture = new Texture2D (1, 1, TextureFormat.RGB24, false);

		pathToImage = Application.persistentDataPath + "/gamenews.png";

		// Example: with no boot key the count is 0 and 0 is stored; the next launch reads 0 and
		// stores 1.
		if (PlayerPrefs.HasKey ("boot"))
			bootups = PlayerPrefs.GetInt("boot") + 1;

		if (PlayerPrefs.HasKey ("gamenewscampaignName"))
			gamenewscampaignName = PlayerPrefs.GetString("gamenewscampaignName");
		
		if (PlayerPrefs.HasKey ("gamenewsshow"))
			gamenewsShowCount = PlayerPrefs.GetInt("gamenewsshow");
		
		PlayerPrefs.SetInt ("boot", bootups);
		PlayerPrefs.Save ();
		
        if (PlayerPrefs.HasKey ("gamenewsY"))
			yesButton = PlayerPrefs.GetString ("gamenewsY");

        if (PlayerPrefs.HasKey ("gamenewsN"))
			noButton = PlayerPrefs.GetString ("gamenewsN");

		if (PlayerPrefs.HasKey ("gamenewsTitle"))
			gamenewsTitle = PlayerPrefs.GetString ("gamenewsTitle");

		if (PlayerPrefs.HasKey ("gamenewsDescription"))
			gamenewsDescription = PlayerPrefs.GetString ("gamenewsDescription");

		if (PlayerPrefs.HasKey ("newgameurl"))
			newgameurl = PlayerPrefs.GetString ("newgameurl");	

		// GameObject.Find returns only active objects, so the icon is located while still active
		// and then hidden until content is ready.
		gameNewsIconGO = GameObject.Find ("GameNewsIcon");
        gameNewsIconGO.SetActive (false);

        StartCoroutine (checkShowNewGame ());

        Debug.Log ("gamenewscampaignName: " + gamenewscampaignName);
    }

	void OnLevelWasLoaded(int level)
	{
        // Scene objects are recreated on each load, so texts and texture must be written into the
        // new labels again; in any other scene the icon is hidden if a panel exists.
        if (gameNewsSceneNum != 999) {
            if (gameNewsSceneNum == UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex) {
                setGameNewsAdText ();
                setGameNewsTexture ();
                if (gamenewscampaignName != string.Empty)
                    GameObject.Find ("Panel-GameNews").SendMessage ("showGameNewsIcon");

            } else {
                GameObject go = GameObject.Find ("Panel-GameNews");
                if (go != null)
                    go.SendMessage ("hideIcon");
            }
        }
	}

    /// <summary>
    /// The config download and the image load run strictly in sequence, with the status polled
    /// every 0.3 s and set to cancelled after 240 s so neither wait can block forever. The image
    /// step runs even when the config failed, using the campaign name restored from PlayerPrefs.
    /// </summary>
    public IEnumerator checkShowNewGame ()
    {
        loadContentStatus = "loading";
        StartCoroutine (checkNewCampaignExist ());

        float timeout = Time.realtimeSinceStartup;
        while (loadContentStatus == "loading") {
            if (timeout + 240 < Time.realtimeSinceStartup) {
                // Setting cancelled ends the loop without another yield.
                loadContentStatus = "cancelled";
                Debug.Log ("Load texture has been cancelled");
            } else
                yield return new WaitForSeconds (0.3f);
        }

        setGameNewsAdText ();

        loadContentStatus = "loading";
        StartCoroutine (getTexture ());

        timeout = Time.realtimeSinceStartup;
        while (loadContentStatus == "loading") {
            if (timeout + 240 < Time.realtimeSinceStartup) {
                loadContentStatus = "cancelled";
                Debug.Log ("Load texture has been cancelled");
            } else
                yield return new WaitForSeconds (0.3f);
        }
        setGameNewsTexture ();
		
		// With an external trigger nothing is shown here, and the caller has to invoke
		// showCampaign.
		if (!useExternTrigger) {
			if (gamenewsShowCount > 0)
                showCampaign ();
            else if (gamenewscampaignName != string.Empty) {
				GameObject go = GameObject.Find("Panel-GameNews");
				if (go != null)
					go.GetComponent<GameNewsGUI>().showGameNewsIcon();
			}
        }
    }

    public void setGameNewsAdText()
	{
		// ---------------------------
		// Set texts in GameNews
		
		if (GameObject.Find("Panel-GameNews") != null) {
            // Empty values keep whatever text the labels already have.
            if (yesButton != string.Empty)
				GameObject.Find ("GameNewsAd/Buttons/Yes-Button/Label").GetComponent<UILabel>().text = yesButton;

            if (noButton != string.Empty)
				GameObject.Find ("GameNewsAd/Buttons/No-Button/Label").GetComponent<UILabel>().text = noButton;
			
			if (gamenewsTitle != string.Empty)
				GameObject.Find ("GameNewsAd/Icon+Description/Label-Title").GetComponent<UILabel>().text = gamenewsTitle;
			
			if (gamenewsDescription != string.Empty)
			{
				// The config can carry literal backslash-n pairs; the converted text is stored
				// back, so later calls find nothing left to replace.
				gamenewsDescription = gamenewsDescription.Replace("\\n", "\n");
				GameObject.Find ("GameNewsAd/Icon+Description/Label-Description").GetComponent<UILabel>().text = gamenewsDescription;
			}
		}
	}
	
	public void setGameNewsTexture()
	{
		// ---------------------------
		// Set Texture in GameNews
		
		if (GameObject.Find("Panel-GameNews") != null)
		{
			UITexture uiTexture = null;

			// After a failed or cancelled load the labels keep their existing texture.
			if (loadContentStatus != "failed" && loadContentStatus != "cancelled")
			{
				uiTexture = GameObject.Find("GameNewsAd/Icon+Description/Texture").GetComponent("UITexture") as UITexture;
				
				uiTexture.mainTexture = myTexture;
				
				if (gameNewsIconGO == null)
					gameNewsIconGO = GameObject.Find("GameNewsIcon");
				
				// The icon is briefly activated because GameObject.Find cannot reach its Texture
				// child while it is inactive, then hidden again until showGameNewsIcon reveals it.
				gameNewsIconGO.SetActive(true);
				
				uiTexture = GameObject.Find("GameNewsIcon/Texture").GetComponent("UITexture") as UITexture;
				
				uiTexture.mainTexture = myTexture;
				
				gameNewsIconGO.SetActive(false);
			}

		}
	}
	
	/// <summary>
	/// Shows the full panel at most once per session, and only while shows remain, the content is
	/// ready and this is not the first launch; otherwise it refreshes the content and offers just
	/// the icon when a campaign is known.
	/// </summary>
	public void showCampaign()
	{
		// ---------------------------
		// Show news panel

		GameObject panelNewsGO = GameObject.Find("Panel-GameNews");

		if (panelNewsGO != null)
        {
			// Records whether the full panel was shown, so the icon fallback below runs only when
			// it was not.
			bool entweder = false;
			
			if (!showedAdThisSession && gamenewsShowCount > 0)
			{
                if (loadContentStatus == "ready" && bootups > 0 && panelNewsGO != null)
                {
                    setGameNewsAdText();
                    setGameNewsTexture();
                    panelNewsGO.GetComponent<GameNewsGUI>().showNews();
                    // The reduced count is saved at once, so a config value of 3 allows three
                    // automatic displays spread over three sessions.
                    gamenewsShowCount -= 1;
                    PlayerPrefs.SetInt("gamenewsshow", gamenewsShowCount);

                    PlayerPrefs.Save();
                    showedAdThisSession = true;

                    entweder = true;

                    if (smashAudio != null)
                        smashAudio.Play();
                }
			}
			
			if (!entweder) {
				setGameNewsAdText();
				setGameNewsTexture();
				
				if (gamenewscampaignName != string.Empty)
				{
					panelNewsGO.SendMessage("showGameNewsIcon");
				}
			}
		}
	}

	public void showEffect()
	{
		// Spawned at the origin; GameNewsGUI calls this when the panel's scale-in animation
		// finishes.
		Instantiate (holyEffectPrefab, Vector3.zero, Quaternion.identity);
	}

    /// <summary>
    /// Downloads the config with a 15 s limit, polling every 0.2 s, and marks the status failed on
    /// an error or timeout. On success it searches for the promo whose ids contain the identifier
    /// from the GameFunctions component; the status becomes ready even if no promo matches.
    /// </summary>
    public IEnumerator checkNewCampaignExist ()
    {
        string url = serverUrl + "gamenewsv2.txt";
		
		if (TESTMode)
			url = serverUrl + "gamenewsv2TEST.txt";

        WWW www = new WWW (url);

        float wwwAdStartTime = Time.realtimeSinceStartup;
        float wwwAdTimeoutSec = 15;

		bool wwwTimeout = false;
		
        while (!www.isDone)
        {
            if (!string.IsNullOrEmpty(www.error) || !(Time.realtimeSinceStartup - wwwAdStartTime <= wwwAdTimeoutSec))
            {
                // wwwTimeout separates an elapsed limit from a reported error for the log message
                // below.
                if (!(Time.realtimeSinceStartup - wwwAdStartTime <= wwwAdTimeoutSec))
                    wwwTimeout = true;

                break;
            }
            yield return new WaitForSeconds(0.2f);
		}

        if (!string.IsNullOrEmpty(www.error) || wwwTimeout)
        {
            if (wwwTimeout)
                Debug.Log ("GameNews configFile: www Timeout");
			else
				Debug.Log ("GameNews configFile error: " + www.error);

			loadContentStatus = "failed";
		}
		else
        {
            NiceJson.JsonNode	config = NiceJson.JsonNode.ParseJsonString (www.text);
			
			string iTunesId = GameObject.Find ("GameFunctions").GetComponent<GameFunctions> ().iTunesID;

			NiceJson.JsonArray promos = config["promos"] as NiceJson.JsonArray;
			foreach (NiceJson.JsonObject promo in promos)
			{
				NiceJson.JsonArray ids = promo["ids"] as NiceJson.JsonArray;
				foreach (string id in ids)
				{
					if (id == iTunesId) {
						// A new campaign name replaces every stored field, including the show
						// count.
						if ((string)promo["campaign"] != gamenewscampaignName) {
							gamenewscampaignName = (string)promo["campaign"];
							
							PlayerPrefs.SetString("gamenewscampaignName", gamenewscampaignName);
							
							yesButton = (string)config["yes"];
							PlayerPrefs.SetString ("gamenewsY", yesButton);
							
							noButton = (string)config["no"];
							PlayerPrefs.SetString ("gamenewsN", noButton);
							
							gamenewsTitle = (string)promo["title"];
							PlayerPrefs.SetString ("gamenewsTitle", gamenewsTitle);
							
							gamenewsDescription = (string)promo["description"];
							PlayerPrefs.SetString ("gamenewsDescription", gamenewsDescription);

							gamenewsShowCount = (int)promo["show"];
                            PlayerPrefs.SetInt("gamenewsshow", gamenewsShowCount);
							
                            newgameurl = (string)promo["android"];
							PlayerPrefs.SetString("newgameurl", newgameurl);

                            // Dropping the stored image size makes getTexture ignore the old
                            // cached PNG and download the new campaign's image.
                            PlayerPrefs.DeleteKey("gamenewstexsize");
                            PlayerPrefs.Save();
                        } else {
							// while staying inactive or not raching a level this check might not be running - actually this should rarely happen but we check anyways
							if ((string)config["yes"] != PlayerPrefs.GetString ("gamenewsY")) {
								// For the same campaign only fields whose text changed on the
								// server are updated, and the remaining show count is left as it
								// is.
								yesButton = (string)config["yes"];
								PlayerPrefs.SetString ("gamenewsY", yesButton);
							}
							
							if ((string)config["no"] != PlayerPrefs.GetString ("gamenewsN")) {
								noButton = (string)config["no"];
								PlayerPrefs.SetString ("gamenewsN", noButton);
							}
							
							if ((string)promo["title"] != PlayerPrefs.GetString ("gamenewsTitle")) {
								gamenewsTitle = (string)promo["title"];
								PlayerPrefs.SetString ("gamenewsTitle", gamenewsTitle);
							}
							
							if ((string)promo["description"] != PlayerPrefs.GetString ("gamenewsDescription")) {
								gamenewsDescription = (string)promo["description"];
								PlayerPrefs.SetString ("gamenewsDescription", gamenewsDescription);
							}

                            if ((string)promo["android"] != PlayerPrefs.GetString("newgameurl")) {
                                newgameurl = (string)promo["android"];
                            }

                            // newgameurl is compared after any update above, so the URL is written
                            // and saved only when it differs from the stored one.
                            if (newgameurl != PlayerPrefs.GetString("newgameurl"))
                            {
                                PlayerPrefs.SetString("newgameurl", newgameurl);
								PlayerPrefs.Save();
							}

							// gamenewsShowCount hat keinen Zwang
						}
					} // ends: if (id == iTunesId)
				} // ends: foreach (string id in ids)
			} // ends: foreach (JsonObject promo in promos)
            loadContentStatus = "ready";
		} // ends: error
		www.Dispose();
	}

    /// <summary>
    /// Uses the cached PNG only when the file exists and its length equals the size stored after
    /// the last download; otherwise it downloads the campaign's jpg with a 300 s limit, or reports
    /// failed when no campaign name is known.
    /// </summary>
    public IEnumerator getTexture ()
    {
        // Get new pic from link or load it from disk
		
		bool textureLoaded = false;
		FileStream fs = null;
		
		if (File.Exists(pathToImage) && PlayerPrefs.HasKey ("gamenewstexsize")) {
			fs = new FileStream (pathToImage, FileMode.Open, FileAccess.Read);
			
			// Example: a stored size of 48213 accepts only a 48213-byte file, so a partial write
			// or an older campaign's image forces a new download.
			if (fs.Length == PlayerPrefs.GetInt ("gamenewstexsize")) {
				byte[] bytes = new byte[fs.Length];
				int fileLength = (int)fs.Length;
				fs.Read(bytes, 0, fileLength);
				fs.Close ();
				// LoadImage resizes the 1x1 texture created in Start to the image's size.
				myTexture.LoadImage (bytes);
                loadContentStatus = "ready";
                textureLoaded = true;
			} else {
				fs.Close ();
			}
		}
		
		if (!textureLoaded) {
			if (gamenewscampaignName != string.Empty) {
				string url = serverUrl + gamenewscampaignName + ".jpg";
				WWW www = new WWW(url);
				
				float wwwAdStartTime = Time.realtimeSinceStartup;
				float wwwAdTimeoutSec = 300;
				
				while (!www.isDone)
				{
					if (!string.IsNullOrEmpty(www.error) || !(Time.realtimeSinceStartup - wwwAdStartTime <= wwwAdTimeoutSec))
					{
						break;
					}
					yield return new WaitForSeconds(0.2f);
				}
				
				// isDone is still false here only when the loop broke on the time limit.
				if (!string.IsNullOrEmpty(www.error) || !www.isDone)
				{
                    Debug.Log("GameNews Texture www error: " + www.error);
					loadContentStatus = "failed";
				}
				else
				{
					// The downloaded texture replaces the one from Start; setGameNewsTexture later
					// assigns it to both UI textures.
					myTexture = www.texture;
                    loadContentStatus = "ready";
					
					// The image is re-encoded as PNG before caching, so the PNG byte count, not
					// the jpg size, becomes the stored size checked above.
					byte[] wbytes = www.texture.EncodeToPNG();
					
					fs = new FileStream (pathToImage, FileMode.Create);
					fs.Write (wbytes, 0, wbytes.Length);
					fs.Close ();
					
					PlayerPrefs.SetInt ("gamenewstexsize", wbytes.Length);
					PlayerPrefs.Save ();
				}
				www.Dispose();
			}
            else loadContentStatus = "failed";
		}
	}
}
