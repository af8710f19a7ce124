// Stand-in for Unity's Input System package (UnityEngine.InputSystem), a device stand-in: the host
// sets a control's value by its path, and the enabled actions bound to that path react.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button,
        PassThrough
    }

    public class InputAction
    {
        private static readonly Dictionary<string, object> _controls = new Dictionary<string, object>();
        private static readonly List<InputAction> _enabled = new List<InputAction>();
        private readonly InputActionType _type;
        private readonly string _binding;

        public InputAction(string name = null, InputActionType type = default, string binding = null)
        {
            _type = type;
            _binding = binding;
        }

        public event Action<CallbackContext> performed;

        public void Enable()
        {
            if (!_enabled.Contains(this)) _enabled.Add(this);
        }

        public void Disable() => _enabled.Remove(this);

        public T ReadValue<T>() => _enabled.Contains(this) && _controls.TryGetValue(_binding, out var value) && value is T t ? t : default;

        private static bool IsPressed(object value) => value is float f && f >= 0.5f;

        // A Button performs on press, a PassThrough on each change; a Value is only read.
        internal static void SetControl(string path, object value)
        {
            _controls.TryGetValue(path, out var old);
            _controls[path] = value;
            if (Equals(old, value)) return;
            foreach (var action in _enabled.Where(a => a._binding == path).ToList())
                if (action._type == InputActionType.PassThrough || (action._type == InputActionType.Button && IsPressed(value) && !IsPressed(old)))
                {
                    // As the Input System does, an exception in a callback is logged and play goes on.
                    try
                    {
                        action.performed?.Invoke(new CallbackContext(action));
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e);
                    }
                }
        }

        internal static void Clear()
        {
            _controls.Clear();
            _enabled.Clear();
        }

        public struct CallbackContext
        {
            private readonly InputAction _action;

            internal CallbackContext(InputAction action) => _action = action;

            public T ReadValue<T>() => _action.ReadValue<T>();

            public bool ReadValueAsButton() => IsPressed(_controls.GetValueOrDefault(_action._binding));
        }
    }
}
