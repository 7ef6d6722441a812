/*
 * Marks its object to survive scene loads once Start runs.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    public virtual void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
