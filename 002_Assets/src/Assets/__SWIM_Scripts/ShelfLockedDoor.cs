/*
 * Half a second after Awake, plays the OpenItem's open sound if that item is still not unlocked.
 */
using UnityEngine;

public class ShelfLockedDoor : MonoBehaviour 
{
    void Awake()
    {
        Invoke("CheckStatus", 0.5f);
    }

    void CheckStatus()
    {
        OpenItem o = GetComponent<OpenItem>();

        if (!o.UNLOCKED)
        {
            o.InvokeOpenSound();
        }       
    }
}
