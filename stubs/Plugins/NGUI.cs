// Stand-in for the NGUI plug-in (Tasharen's UI kit): the widgets, panels and helpers the scripts set
// and read. Plain holders of values: nothing is drawn, anchors only keep what they were set to.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    // An edge of the widget, anchored at a fraction of its target plus a pixel offset.
    public class AnchorPoint
    {
        public float relative;
        public int absolute;
        public AnchorPoint(float relative) { this.relative = relative; }
        public void Set(float relative, float absolute) { this.relative = relative; this.absolute = Mathf.FloorToInt(absolute + 0.5f); }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public Color color = Color.white;
    public float alpha { get => color.a; set => color.a = value; }
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIRoot : MonoBehaviour
{
    // Virtual pixels per screen pixel; the host sets it when it builds a scaled root.
    public float pixelSizeAdjustment = 1f;
}

public class UIProgressBar : MonoBehaviour
{
    float current = 1f;
    public float value { get => current; set => current = Mathf.Clamp01(value); }
}

public class UIScrollBar : UIProgressBar { }

public static class NGUITools
{
    public static Vector2 screenSize => new Vector2(Screen.width, Screen.height);

    // The real one plays the clip at the listener; here it only says so.
    public static void PlaySound(AudioClip clip)
    {
        if (clip != null) Debug.Log("NGUITools.PlaySound: " + clip.name);
    }
}
