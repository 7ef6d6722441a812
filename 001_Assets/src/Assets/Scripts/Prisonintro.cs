/*
 * Hides its own object by moving it to local y=-5000, leaving x and z unchanged.
 */
using UnityEngine;

public class Prisonintro : MonoBehaviour
{
    public virtual void exitPrisonIntro()
    {
        Vector3 localPosition = gameObject.transform.localPosition;
        localPosition.y = -5000;
        gameObject.transform.localPosition = localPosition;
    }
}
