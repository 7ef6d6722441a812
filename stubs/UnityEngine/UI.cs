// Stand-in for UnityEngine.Events (UnityAction, UnityEvent) and UnityEngine.UI (Button, Text, Image,
// Slider, ScrollRect, InputField) and RectTransform: holders of what the scripts set and read, with
// their events firing as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public class UnityEventBase<TAction> where TAction : Delegate
    {
        protected readonly List<TAction> listeners = new List<TAction>();
        public void AddListener(TAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        protected List<TAction> Snapshot() => new List<TAction>(listeners);
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (UnityAction a in Snapshot()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Snapshot()) a(arg0); }
    }

    public class UnityEvent<T0, T1> : UnityEventBase<UnityAction<T0, T1>>
    {
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in Snapshot()) a(arg0, arg1); }
    }
}

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        // A GameObject's Transform becomes a RectTransform, keeping its place in the hierarchy.
        internal static RectTransform Replace(Transform t)
        {
            var rt = new RectTransform { localPosition = t.localPosition, localRotation = t.localRotation, localScale = t.localScale };
            GameObject go = t.gameObject;
            rt.go = go;
            rt.children = t.children;
            foreach (Transform c in rt.children) c.parentLink = rt;
            rt.parentLink = t.parentLink;
            if (t.parentLink != null) t.parentLink.children[t.parentLink.children.IndexOf(t)] = rt;
            go.components[0] = rt;
            return rt;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// fillAmount is a plain field in this stub, so values outside 0 to 1 are kept, whereas
        /// Unity's property clamps them to that range.
        /// </summary>
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        // A copy has its own event: listeners added by scripts at run time are not copied.
        internal override void CopiedFrom(Component source) => onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        float current;
        public float minValue = 0f;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public bool vertical = true;
    }

    public class InputField : Behaviour
    {
        public class OnChangeEvent : UnityEvent<string> { }
        string current = string.Empty;
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public string text
        {
            get => current;
            set
            {
                string v = value ?? string.Empty;
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
