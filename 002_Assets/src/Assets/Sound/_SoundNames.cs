// The yacht's sounds: each SoundEventHandler plays its source when its name is raised.
// none: the item makes no sound (OpenItem); blanck: no sound for ExitDoor.
public enum _SoundNames
{
    none,
    blanck,
    TakeItem,
    DoorOpen,
    DoorUnlock,
    DoorLocked
}
