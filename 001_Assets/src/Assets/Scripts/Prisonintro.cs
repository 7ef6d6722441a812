using UnityEngine;

public class Prisonintro : MonoBehaviour
{
    public virtual void exitPrisonIntro()
    {
        Vector3 localPosition = base.gameObject.transform.localPosition;
        localPosition.y = -5000;
        base.gameObject.transform.localPosition = localPosition;
    }
}
