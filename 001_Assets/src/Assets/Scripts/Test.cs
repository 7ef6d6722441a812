using UnityEngine;

public class Test : MonoBehaviour
{
    public virtual void testButton()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Prison");
    }

    public virtual void testButton2()
    {
        GameObject.Find("Panel-MainMenuYachtAds").SendMessage("prisonGameOver");
    }
}
