// The yacht's prefs set by name: the camera spot (ScaleObjectController.Num, -1 none) and the scene
// the next start goes to, both stored by ExitDoor; CameraMoving reads the camera spot at Start.
public enum PrefNames
{
    Yacht_CameraPosition,
    Yacht_Scene
}
