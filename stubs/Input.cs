// Stand-in for Unity's Input System: a keyboard the host presses and releases, and input actions
// bound to its keys (plain keys, 2D-vector and 1D-axis composites) that fire started, performed
// and canceled as the Input System does. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button,
        PassThrough
    }

    /// <summary>
    /// The keys held down, by the names the bindings use ("w", "leftArrow").
    /// </summary>
    public static class Keyboard
    {
        private static readonly HashSet<string> _held = new HashSet<string>();

        public static void Press(string key) => _held.Add(key);

        public static void Release(string key) => _held.Remove(key);

        internal static void ReleaseAll() => _held.Clear();

        /// <summary>
        /// Only the part after the first slash is looked up, so "&lt;Keyboard&gt;/w" reads key "w"
        /// and the device prefix is never checked, unlike Unity.
        /// </summary>
        internal static float Read(string path) => _held.Contains(path.Substring(path.IndexOf('/') + 1)) ? 1 : 0;
    }

    public class InputAction
    {
        private static readonly List<InputAction> _enabled = new List<InputAction>();
        private readonly List<(string composite, Dictionary<string, string> parts)> _bindings = new List<(string, Dictionary<string, string>)>();
        private Vector2 _value;

        /// <summary>
        /// The name and type are not stored, so a Button or PassThrough action behaves exactly like
        /// a Value one, unlike Unity.
        /// </summary>
        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            if (binding != null)
            {
                _bindings.Add((null, new Dictionary<string, string> { [""] = binding }));
            }
        }

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public bool enabled => _enabled.Contains(this);

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            var parts = new Dictionary<string, string>();
            _bindings.Add((composite, parts));
            return new CompositeSyntax(parts);
        }

        public void Enable()
        {
            if (!enabled)
            {
                _enabled.Add(this);
            }
        }

        /// <summary>
        /// An action in progress is canceled.
        /// </summary>
        public void Disable()
        {
            _enabled.Remove(this);
            Set(Vector2.zero);
        }

        public TValue ReadValue<TValue>() where TValue : struct => Convert<TValue>(_value);

        /// <summary>
        /// Reading a float gives the x part and any other type gets the vector, where Unity throws
        /// when the type does not match the control.
        /// </summary>
        private static TValue Convert<TValue>(Vector2 value) => (TValue)(typeof(TValue) == typeof(float) ? value.x : (object)value);

        private float Part(Dictionary<string, string> parts, string name) => parts.TryGetValue(name, out var path) ? Keyboard.Read(path) : 0;

        private Vector2 Read()
        {
            var value = Vector2.zero;
            foreach (var (composite, parts) in _bindings)
            {
                var v = composite == "2DVector" ? new Vector2(Part(parts, "Right") - Part(parts, "Left"), Part(parts, "Up") - Part(parts, "Down"))
                    : composite == "1DAxis" ? new Vector2(Part(parts, "Positive") - Part(parts, "Negative"), 0)
                    : new Vector2(Part(parts, ""), 0);
                if (v.magnitude > value.magnitude)
                {
                    value = v.magnitude > 1 ? new Vector2(v.x / v.magnitude, v.y / v.magnitude) : v;
                }
            }
            return value;
        }

        /// <summary>
        /// Leaving zero fires started and performed, a change performed, a return to zero canceled.
        /// </summary>
        private void Set(Vector2 value)
        {
            var old = _value;
            _value = value;
            var context = new CallbackContext(value);
            if (old.magnitude == 0 && value.magnitude > 0)
            {
                Engine.Guard(() => started?.Invoke(context));
            }
            if (value.magnitude > 0 && (value.x != old.x || value.y != old.y))
            {
                Engine.Guard(() => performed?.Invoke(context));
            }
            if (old.magnitude > 0 && value.magnitude == 0)
            {
                Engine.Guard(() => canceled?.Invoke(context));
            }
        }

        internal static void Update()
        {
            foreach (var action in _enabled.ToArray())
            {
                if (action.enabled)
                {
                    action.Set(action.Read());
                }
            }
        }

        public readonly struct CompositeSyntax
        {
            private readonly Dictionary<string, string> _parts;

            internal CompositeSyntax(Dictionary<string, string> parts)
            {
                _parts = parts;
            }

            public CompositeSyntax With(string name, string binding)
            {
                _parts[name] = binding;
                return this;
            }
        }

        public readonly struct CallbackContext
        {
            private readonly Vector2 _value;

            internal CallbackContext(Vector2 value)
            {
                _value = value;
            }

            public TValue ReadValue<TValue>() where TValue : struct => Convert<TValue>(_value);
        }
    }
}
