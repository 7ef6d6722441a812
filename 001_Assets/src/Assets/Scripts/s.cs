/*
 * Destroys its own GameObject destroyTime seconds after it starts, five by default.
 */
using UnityEngine;

[System.Serializable]
public class s : MonoBehaviour
{
    public float destroyTime = 5;

    void Start ()
    {
        Destroy (gameObject, destroyTime);
    }
}
