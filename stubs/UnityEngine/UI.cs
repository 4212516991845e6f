// Stand-in for the Unity engine: UnityEvent, Button, Image and TextMeshPro's label.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
  public class UnityEvent
  {
    private Action listeners;

    public void AddListener(Action call) => listeners += call;

    public void Invoke() => listeners?.Invoke();
  }
}

namespace UnityEngine.UI
{
  public class Button : Component
  {
    /// <summary>
    /// No click raises this in the stub, unlike Unity's Button; only a direct Invoke does.
    /// </summary>
    public UnityEvent onClick = new UnityEvent();
  }

  public class Image : Component
  {
    private float fill = 1f;
    public Color color = new Color(1, 1, 1, 1);

    /// <summary>
    /// Kept in 0..1.
    /// </summary>
    public float fillAmount
    {
      get => fill;
      set => fill = Math.Clamp(value, 0f, 1f);
    }
  }
}

namespace TMPro
{
  public class TextMeshProUGUI : UnityEngine.Component
  {
    public string text;
  }
}
