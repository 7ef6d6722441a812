/*
 * On enable, asks the object named Panel-GameOver to run showGameOverScreen; a failed lookup or
 * send is only logged.
 */
using UnityEngine;

public class EndGameCall : MonoBehaviour
{
    void OnEnable()
    {
        try
        {
            GameObject.Find("Panel-GameOver").SendMessage("showGameOverScreen");

        }
        catch
        {
            print("no showGameOverScreen receiver ");
        }
    }

    void OnDisable()
    {
    }
}
