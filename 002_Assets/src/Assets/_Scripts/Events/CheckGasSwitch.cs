using UnityEngine;

public class CheckGasSwitch : MonoBehaviour {

    public static event UnityEngine.Events.UnityAction<UnityEngine.Events.UnityAction<bool>> CheckGAsStatusEvent;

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
