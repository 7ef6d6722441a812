// Stand-in for the FingerGestures input plug-in: the gesture and finger-event objects the scripts
// receive (OnTap, OnTapMain, OnDrag, OnDragMain, OnFingerDown, OnFingerUp) and the FingerGestures
// component the host puts on the finger-gestures object. The host feeds the input with the static
// methods below; each picks the touched object with a raycast from Camera.main and sends its
// message(s) to every active object. Nothing is sent while no FingerGestures component is on an
// active object: the scripts switch input off by deactivating that object. As in the plug-in, each
// set of messages has its own raycaster: where the scene's component says its GUI is on Unity's "UI"
// layer (5), the plain messages (OnTap, OnDrag, OnFingerDown, OnFingerUp) see only that layer and the
// *Main ones (OnTapMain, OnDragMain) only the others; otherwise both see everything.
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class TapGesture
{
    public Vector2 Position;
    public GameObject Selection;
}

public class DragGesture
{
    public ContinuousGesturePhase Phase;
    public Vector2 Position;
    public Vector2 DeltaMove;
    public GameObject Selection;
    public FingerGestures.Finger[] Fingers;
}

public class FingerEvent
{
    public FingerGestures.Finger Finger;
    public Vector2 Position;
    public GameObject Selection;
}

public class FingerDownEvent : FingerEvent { }
public class FingerUpEvent : FingerEvent { }

public class FingerGestures : MonoBehaviour
{
    public class Finger
    {
        public readonly int Index;
        public Finger(int index) { Index = index; }
    }

    static readonly Finger finger0 = new Finger(0);
    const int UILayer = 5;

    // The scene's setting: its GUI objects are on the "UI" layer, seen by the plain messages only.
    public bool guiOnUILayer;

    // True while a FingerGestures component is on an active object.
    public static bool InputOn => Object.FindObjectOfType<FingerGestures>() != null;

    // The layers the plain (gui) or the *Main messages' raycaster sees.
    static int Layers(bool gui)
    {
        FingerGestures input = Object.FindObjectOfType<FingerGestures>();
        if (input == null || !input.guiOnUILayer) return ~0;
        return gui ? 1 << UILayer : ~(1 << UILayer);
    }

    // The object a touch at this screen position lands on, or null.
    public static GameObject Pick(Vector2 screenPos, int layerMask = ~0)
    {
        Camera cam = Camera.main;
        if (cam == null) return null;
        RaycastHit hit;
        return Physics.Raycast(cam.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0f)), out hit, Mathf.Infinity, layerMask)
            ? hit.transform.gameObject : null;
    }

    static bool Send(string message, object gesture)
    {
        if (!InputOn) return false;
        UnityHost.SendToAll(message, gesture);
        return true;
    }

    // A touch: the finger down, the tap (OnTap, then OnTapMain), the finger up. Returns false when input was off.
    public static bool Tap(Vector2 screenPos)
    {
        bool sent = FingerDown(screenPos);
        sent |= Send("OnTap", new TapGesture { Position = screenPos, Selection = Pick(screenPos, Layers(true)) });
        sent |= Send("OnTapMain", new TapGesture { Position = screenPos, Selection = Pick(screenPos, Layers(false)) });
        return FingerUp(screenPos) | sent;
    }

    public static bool FingerDown(Vector2 screenPos) =>
        Send("OnFingerDown", new FingerDownEvent { Finger = finger0, Position = screenPos, Selection = Pick(screenPos, Layers(true)) });

    public static bool FingerUp(Vector2 screenPos) =>
        Send("OnFingerUp", new FingerUpEvent { Finger = finger0, Position = screenPos, Selection = Pick(screenPos, Layers(true)) });

    // A drag from start to end: Started at start, `steps` equal Updated moves, Ended at end, each sent as
    // OnDrag then OnDragMain. Selection is the object under the start. No finger down/up is sent.
    public static bool Drag(Vector2 start, Vector2 end, int steps = 5)
    {
        if (steps < 1) steps = 1;
        GameObject[] selection = { Pick(start, Layers(true)), Pick(start, Layers(false)) };
        Vector2 step = (end - start) / steps;
        bool sent = DragPhase(ContinuousGesturePhase.Started, start, Vector2.zero, selection);
        for (int i = 1; i <= steps; i++)
            sent |= DragPhase(ContinuousGesturePhase.Updated, start + step * i, step, selection);
        return DragPhase(ContinuousGesturePhase.Ended, end, Vector2.zero, selection) | sent;
    }

    // What a finger does to move a thing: down at start, the drag, up at end.
    public static bool DragAndDrop(Vector2 start, Vector2 end, int steps = 5)
    {
        bool sent = FingerDown(start);
        sent |= Drag(start, end, steps);
        return FingerUp(end) | sent;
    }

    static bool DragPhase(ContinuousGesturePhase phase, Vector2 pos, Vector2 delta, GameObject[] selection)
    {
        bool sent = Send("OnDrag", new DragGesture { Phase = phase, Position = pos, DeltaMove = delta, Selection = selection[0], Fingers = new[] { finger0 } });
        return Send("OnDragMain", new DragGesture { Phase = phase, Position = pos, DeltaMove = delta, Selection = selection[1], Fingers = new[] { finger0 } }) | sent;
    }
}
