/*
 * Menu hooks that set the shared CameraMoveButton.Coding flag: EnableCameraMove clears it and
 * DisableCameraMove sets it.
 */
using UnityEngine;

public class EnableDisableCameraMoveNGUIMenu : MonoBehaviour {

    public void EnableCameraMove()
    {
        CameraMoveButton.Coding = false;
    }

    public void DisableCameraMove()
    {
        CameraMoveButton.Coding = true;
    }
}
