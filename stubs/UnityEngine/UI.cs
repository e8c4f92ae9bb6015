// Stand-in for the Unity engine: the UI controls that the scripts use. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color = new Color(0, 0, 0, 1);
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Toggle : MonoBehaviour
    {
        public bool interactable = true;
        bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>A change calls the onValueChanged listeners.</summary>
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }

        public class ToggleEvent
        {
            readonly List<Action<bool>> listeners = new List<Action<bool>>();
            public void AddListener(Action<bool> call) { listeners.Add(call); }
            internal void Invoke(bool value) { foreach (var call in listeners.ToArray()) call(value); }
        }
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Unity's Slider clamps to its minValue and maxValue, which default to 0 and 1, and raises
        /// onValueChanged. This stub has fixed bounds and no event.
        /// </summary>
        float current;
        /// <summary>Kept within 0..1.</summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, 0, 1); } }
    }
}
