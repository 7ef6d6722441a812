/*
 * Two button handlers: one loads the Prison scene by name, the other sends prisonGameOver to
 * Panel-MainMenuYachtAds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Test : MonoBehaviour
{
    public virtual void testButton()
    {
        SceneManager.LoadScene("Prison");
    }

    public virtual void testButton2()
    {
        GameObject.Find("Panel-MainMenuYachtAds").SendMessage("prisonGameOver");
    }
}
