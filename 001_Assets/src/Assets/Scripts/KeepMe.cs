/*
 * Keeps one persistent object per renameTo name. The first instance to wake renames itself and
 * survives scene loads; a later instance that finds an object with that name already present
 * destroys itself.
 */
using UnityEngine;

public class KeepMe : MonoBehaviour
{
    public string renameTo;

    public KeepMe()
    {
        this.renameTo = string.Empty;
    }

    public virtual void Awake()
    {
        // An unset name only logs an error, and the object is neither renamed nor kept.
        if (renameTo == string.Empty)
        {
            Debug.LogError("RenameTo is NOT set in gameObject: " + gameObject.name);
        }
        else
        {
            if (GameObject.Find(renameTo) == null)
            {
                gameObject.name = renameTo;
                Object.DontDestroyOnLoad(gameObject);
                return;
            }
            Object.Destroy(gameObject);
        }
    }
}
