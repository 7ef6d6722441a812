/*
 * Controls this object's collider through three static events. The fired-object event enables it
 * and the gas switch-off event disables it. A gas status query is answered with this object's
 * OpenItem ON state.
 */
using UnityEngine;
using UnityEngine.Events;

public class CheckSwitchStatusEventHandler : MonoBehaviour {

    void OnEnable()
    {
        FiredObjectEventListener.EnableSwithcEvent += CheckStatus;
        GasSwitchOff.SwitchOffEvent += SwitchOff;
        CheckGasSwitch.CheckGAsStatusEvent += CheckSwitch;
    }

    void OnDisable()
    {
        FiredObjectEventListener.EnableSwithcEvent -= CheckStatus;
        GasSwitchOff.SwitchOffEvent -= SwitchOff;
        CheckGasSwitch.CheckGAsStatusEvent -= CheckSwitch;
    }

    void SwitchOff()
    {
        GetComponent<Collider>().enabled = false;
    }

    void CheckSwitch(UnityAction<bool> callback)
    {
        // The caller's callback receives the switch state; CheckGasSwitch uses it to set its own
        // collider.
        callback(GetComponent<OpenItem>().ON);
       
    }

    void CheckStatus()
    {
        GetComponent<Collider>().enabled = true;
    }
}
