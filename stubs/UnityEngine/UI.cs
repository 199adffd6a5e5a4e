// Stand-in for Unity's UI widgets and events, plain: values, listeners and interactable state, no
// drawing. Written from the game's callers; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>The listeners, called in the order they were added.</summary>
    public abstract class UnityEventBase
    {
        readonly List<Action<object>> calls = new List<Action<object>>();

        protected void Add(Action<object> run) => calls.Add(run);

        protected void Run(object arg)
        {
            foreach (Action<object> run in calls.ToArray()) run(arg);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(_ => call());
        public void Invoke() => Run(null);
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(a => call((T0)a));
        /// <summary>A call that takes no argument, as the editor can bind one.</summary>
        public void AddListener(UnityAction call) => Add(_ => call());
        public void Invoke(T0 arg0) => Run(arg0);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn = true;

        /// <summary>Calls onValueChanged when the value changes.</summary>
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public float minValue = 0f, maxValue = 1f;
        [SerializeField] float m_Value;

        /// <summary>Clamped to minValue..maxValue.</summary>
        public float value { get => m_Value; set => m_Value = Math.Clamp(value, minValue, maxValue); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}
