/*
 * Stores through StaticData.SetInUse whether a named item is in use. The lifecycle methods are
 * empty.
 */
using UnityEngine;

public class ItemnameRegisration : MonoBehaviour
{
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Subclasses override this to change the flag before it is stored.
    /// </summary>
    public virtual void RegistrateName( _ItemNames iName, bool open)
    {        
        StaticData.SetInUse(iName, open);        
    }
}
