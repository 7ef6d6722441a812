/*
 * On scene start, loads the highest enabled floor and sets the static RoomName to Yacht plus the
 * active scene name, which other scripts use as a key prefix. It also builds the item status
 * arrays if none exist yet.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Controls : MonoBehaviour
{
    public static string RoomName;

    void Start()
    {

        StaticData.CheckEnabledFloor();

        RoomName = SceneManager.GetActiveScene().name;
        RoomName = "Yacht" + RoomName;

        if (StaticData.ItemInUse == null)
        {
            StaticData.SetItemsStatuses();
        }
            
    
    }
}
