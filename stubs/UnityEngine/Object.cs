// Stand-in for the Unity engine: objects, components, transforms and Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public class SerializeField : Attribute
  {
  }

  public class Object
  {
    public string name;

    /// <summary>
    /// Copies the object with its children and components; references inside the copy point at the
    /// copy's own parts, and listeners added at run time are not copied.
    /// </summary>
    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
      var copies = new Dictionary<Object, Object>();
      var root = Copy(original as GameObject ?? (original as Component).gameObject, copies);
      foreach (var component in copies.Values.OfType<Component>())
      {
        for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
        {
          foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          {
            var value = field.GetValue(component);
            if (value is UnityEvent)
              field.SetValue(component, new UnityEvent());
            else if (value is Object part && copies.TryGetValue(part, out var copy))
              field.SetValue(component, copy);
          }
        }
      }
      root.transform.parent = parent;
      foreach (var behaviour in copies.Values.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy))
        SceneManager.Send(behaviour, "Awake");
      return (T)copies[original];
    }

    private static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
    {
      var copy = new GameObject(source.name) { layer = source.layer };
      copy.SetActive(source.activeSelf);
      copies[source] = copy;
      copies[source.transform] = copy.transform;
      copy.transform.localPosition = source.transform.localPosition;
      copy.transform.forward = source.transform.forward;
      foreach (var component in source.components.Skip(1))
      {
        var clone = (Component)component.MemberwiseClone();
        copies[component] = clone;
        copy.components.Add(clone);
      }
      foreach (var child in source.transform.children)
        Copy(child.gameObject, copies).transform.parent = copy.transform;
      return copy;
    }

    /// <summary>
    /// The components of type T on the active objects of the loaded scene, in creation order.
    /// </summary>
    public static T[] FindObjectsOfType<T>() => SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
  }

  public class GameObject : Object
  {
    public int layer;
    internal readonly List<Component> components = new();
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
      this.name = name;
      AddComponent<Transform>();
      SceneManager.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new()
    {
      // No Awake runs here, unlike Unity, where AddComponent on an active object calls Awake at
      // once.
      var component = new T { gameObject = this };
      components.Add(component);
      return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Only sets the flag, unlike Unity, which also sends OnEnable or OnDisable to the object's
    /// behaviours.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool TryGetComponent<T>(out T component)
    {
      component = GetComponent<T>();
      return component != null;
    }
  }

  public class Transform : Component
  {
    private Transform parentTransform;
    internal readonly List<Transform> children = new();
    private Vector3 forwardDirection = new Vector3(0, 0, 1);
    public Vector3 localPosition;

    public Transform parent
    {
      get => parentTransform;
      set
      {
        parentTransform?.children.Remove(this);
        // Keeps localPosition, so the world position moves with the new parent, unlike Unity's
        // parent setter, which keeps the world position.
        parentTransform = value;
        value?.children.Add(this);
      }
    }

    public int childCount => children.Count;

    public Vector3 position
    {
      // Adds local offsets up the parent chain and ignores rotation and scale, unlike Unity.
      get => (parent == null ? Vector3.zero : parent.position) + localPosition;
      set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
    }

    /// <summary>
    /// Keeps its last direction when set to zero.
    /// </summary>
    public Vector3 forward
    {
      get => forwardDirection;
      set
      {
        if (value != Vector3.zero)
          forwardDirection = value.normalized;
      }
    }
  }

  public class MonoBehaviour : Component
  {
  }

  public class ScriptableObject : Object
  {
  }
}
