// Coding is true while the camera must stay and the room takes no taps: an item shown before the
// camera (TakeItem), the code panel open (CodingItem), an NGUI menu open.
public class CameraMoveButton
{
    public static bool Coding;
}
