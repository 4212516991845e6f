// Stand-in for the Unity engine: input actions, and the device that the host drives.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
  public class InputAction
  {
    internal static readonly List<InputAction> actions = new();
    internal readonly string binding;
    internal bool enabled;

    public event Action<CallbackContext> performed;

    public InputAction(string name, string binding)
    {
      this.binding = binding;
      actions.Add(this);
    }

    public void Enable() => enabled = true;

    public void Disable() => enabled = false;

    /// <summary>
    /// The value that the device set on the binding, or default while disabled.
    /// </summary>
    public T ReadValue<T>() where T : struct
    {
      return enabled && InputSystem.values.TryGetValue(binding, out var value) ? (T)value : default;
    }

    internal void Perform() => performed?.Invoke(new CallbackContext());

    public struct CallbackContext
    {
    }
  }

  /// <summary>
  /// The host's device: it sets a binding's value or presses it.
  /// </summary>
  public static class InputSystem
  {
    internal static readonly Dictionary<string, object> values = new();

    public static void Set(string binding, object value) => values[binding] = value;

    public static void Press(string binding)
    {
      foreach (var action in InputAction.actions.ToArray())
      {
        if (action.enabled && action.binding == binding)
          action.Perform();
      }
    }
  }
}
