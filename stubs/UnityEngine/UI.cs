// Stand-in for Unity's UI package, UnityEvents and TextMeshPro: widgets keep their values and fire
// their events as Unity's do; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// Persistent calls are those a scene wires (target and method name); a copy maps their targets.
    public abstract class UnityEventBase
    {
        internal List<(Object target, string method, object argument)> persistent = new List<(Object, string, object)>();
        public void AddPersistentListener(Object target, string method, object argument = null) => persistent.Add((target, method, argument));
        protected void InvokePersistent(object arg)
        {
            foreach (var (target, method, argument) in persistent.ToArray())
                if (target != null) Engine.Call(target, method, argument ?? arg);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { InvokePersistent(null); foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg) { InvokePersistent(arg); foreach (UnityAction<T0> call in calls.ToArray()) call(arg); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Image : Graphic { public Sprite sprite; }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Unity's Selectable.image is the target graphic cast to Image; this stub takes the Image
        /// component on the same object instead.
        /// </summary>
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f, maxValue = 1f;
        float _value;
        public float value
        {
            get => _value;
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == _value) return; _value = v; onValueChanged.Invoke(v); }
        }
        public void SetValueWithoutNotify(float input) => _value = Mathf.Clamp(input, minValue, maxValue);
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        public bool isOn { get => _isOn; set { if (value == _isOn) return; _isOn = value; onValueChanged.Invoke(value); } }
    }

    public class VerticalLayoutGroup : Behaviour { }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
        public float alpha { get => color.a; set => color = new Color(color.r, color.g, color.b, value); }
        /// Ten units a character, as a stand-in for the font's measure.
        public float preferredWidth => (text ?? "").Length * 10f;
    }

    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public class SubmitEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        string _text = "";
        /// <summary>
        /// Setting text here fires no event, while TextMeshPro's input field raises onValueChanged
        /// when its text changes.
        /// </summary>
        public string text { get => _text; set => _text = value ?? ""; }
        public ContentType contentType;
        public bool isFocused { get; private set; }
        public void ActivateInputField() => isFocused = true;
        public void DeactivateInputField() => isFocused = false;
    }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        int _value;
        /// <summary>
        /// TextMeshPro's dropdown clamps the index to the option list; this stub stores any index
        /// and fires the event with it.
        /// </summary>
        public int value { get => _value; set { if (value == _value) return; _value = value; onValueChanged.Invoke(value); } }
    }
}
