// Stand-in for Unity's Input System package: actions with key-path bindings (and 1D axis
// composites), started / performed / canceled callbacks, and the keyboard the host presses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    public class InputAction
    {
        internal static readonly List<InputAction> all = new List<InputAction>();
        readonly List<(string path, float sign)> bindings = new List<(string, float)>();
        object current;

        public string name { get; }
        public InputActionType type { get; }
        public bool enabled { get; private set; }
        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            this.name = name;
            this.type = type;
            if (binding != null) AddBinding(binding);
            all.Add(this);
        }

        public InputAction AddBinding(string path) { bindings.Add((path, 1f)); return this; }

        /// <summary>
        /// This stub ignores the composite's name and treats every composite as a 1D axis, a
        /// "Negative" part giving -1 and every other part +1; Unity builds the composite the name
        /// selects.
        /// </summary>
        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        public struct CompositeSyntax
        {
            readonly InputAction action;
            internal CompositeSyntax(InputAction action) { this.action = action; }
            public CompositeSyntax With(string part, string path)
            {
                action.bindings.Add((path, part == "Negative" ? -1f : 1f));
                return this;
            }
        }

        public void Enable() => enabled = true;
        public void Disable() => enabled = false;

        public TValue ReadValue<TValue>() where TValue : struct
            => current == null ? default : (TValue)Convert.ChangeType(current, typeof(TValue));

        /// The host's keyboard: a key path pressed with a value, or released.
        public static void Press(string path, float value = 1f)
        {
            foreach (InputAction action in all.ToArray())
                foreach (var (p, sign) in action.bindings)
                    if (action.enabled && string.Equals(p, path, StringComparison.OrdinalIgnoreCase))
                    {
                        action.current = value * sign;
                        var ctx = new CallbackContext(action);
                        action.started?.Invoke(ctx);
                        action.performed?.Invoke(ctx);
                    }
        }

        public static void Release(string path)
        {
            foreach (InputAction action in all.ToArray())
                if (action.enabled && action.bindings.Any(b => string.Equals(b.path, path, StringComparison.OrdinalIgnoreCase)))
                {
                    action.current = 0f;
                    action.canceled?.Invoke(new CallbackContext(action));
                }
        }

        public struct CallbackContext
        {
            public InputAction action { get; }
            internal CallbackContext(InputAction action) { this.action = action; }
            public TValue ReadValue<TValue>() where TValue : struct => action.ReadValue<TValue>();
        }
    }
}
