// Stand-in for Unity's UI and events (not Unity's code): buttons, texts, images, sliders and
// canvases hold their state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// The Canvas here holds no state of its own, while Unity's carries render mode and sorting
    /// settings.
    /// </summary>
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        public bool interactable { get; set; } = true;
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f);
        /// <summary>
        /// The size is the whole texture's pixel size, while Unity uses the sprite's own rectangle
        /// scaled by pixels per unit.
        /// </summary>
        public float preferredWidth { get { return sprite == null ? 0f : sprite.texture.width; } }
        public float preferredHeight { get { return sprite == null ? 0f : sprite.texture.height; } }
    }

    public class Slider : Behaviour
    {
        private float current;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>Kept within 0..1; a change is sent to onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                value = Mathf.Clamp01(value);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
