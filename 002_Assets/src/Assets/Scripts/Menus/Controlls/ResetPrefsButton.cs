/*
 * Clears all PlayerPrefs on click, then after one second resets StaticData items and reloads the
 * current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResetPrefsButton : ButtonClickScript
{

   
    public override void Click()
    {
        PlayerPrefs.DeleteAll(); 
        Invoke("LoadScene", 1f);
    }

    void LoadScene()
    {
        
        StaticData.ResetItems();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }
}
