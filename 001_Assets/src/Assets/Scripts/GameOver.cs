/*
 * Handles the end-of-game screen buttons: returning to the main scene, opening store pages to rate
 * this game or fetch one of the listed other games, and recording an analytics event for the
 * choice.
 */
using UnityEngine;

[System.Serializable]
public class GameOver : MonoBehaviour
{
	public string[]		otherGamesAndroid_Id;
	public string[]		otherGamesIOS_Id;

    public GameObject	gameOverScreen;
	
	// Use this for initialization
	void Start ()
	{
	}

	public void showGameOverScreen ()
	{
        gameOverScreen.SetActive (true);
    }

    public void mainMenuButtonPressed ()
	{
		registerFlurryEvent ("EndScreen-MainMenu");
		
        gameOverScreen.SetActive (false);
        Application.LoadLevel ("main");
	}
	
	public void rateButtonPressed ()
	{
		registerFlurryEvent ("EndScreen-Rate");
	
		Application.OpenURL ("market://details?id=" + GameObject.Find ("GameFunctions").GetComponent<GameFunctions> ().androidID);
	}	
	
	public void game1ButtonPressed ()
	{
		// The game1 and game2 buttons map to indices 0 and 1 of otherGamesAndroid_Id.
		downloadGame (0);
	}

	public void game2ButtonPressed ()
	{
        downloadGame (1);
    }
    
    public void downloadGame (int id)
	{
		registerFlurryEvent ("EndScreen-Game " + id);

		Debug.Log ("Android Game " + id + " ID: " + otherGamesAndroid_Id [id]);
        Application.OpenURL ("market://details?id=" + otherGamesAndroid_Id [id]);
	}
		
	public void registerFlurryEvent (string eventName)
	{
		// The stored flag is set after the first call, so only the first event on a device is ever
		// sent.
		if (!PlayerPrefs.HasKey ("GameOver_LegacyGame")) {
			UnityEngine.Analytics.Analytics.CustomEvent (eventName);
			PlayerPrefs.SetInt ("GameOver_LegacyGame", 1);
			PlayerPrefs.Save();
		}
	}
}
