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
        if (renameTo == string.Empty)
        {
            Debug.LogError("RenameTo is NOT set in gameObject: " + base.gameObject.name);
        }
        else
        {
            if (GameObject.Find(renameTo) == null)
            {
                base.gameObject.name = renameTo;
                Object.DontDestroyOnLoad(base.gameObject);
                return;
            }
            Object.Destroy(base.gameObject);
        }
    }
}
