/*
 * On Awake, raises CheckGAsStatusEvent with SetStatus as a callback, and any subscriber answers by
 * enabling or disabling this collider. Only subscribers enabled before this Awake can answer.
 */
using UnityEngine;
using UnityEngine.Events;

public class CheckGasSwitch : MonoBehaviour {

    public static event UnityAction<UnityAction<bool>> CheckGAsStatusEvent;

    void Awake()
    {
        if (CheckGAsStatusEvent != null)
        {
            CheckGAsStatusEvent(SetStatus);
        }

      
    }

    void SetStatus(bool on)
    {
        print("check " + on);
        GetComponent<Collider>().enabled = on;
    }

}
