// Stand-in for the Unity engine: scenes built by the host, and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
  public static class SceneManager
  {
    private static readonly Dictionary<string, Action> builders = new();
    private static readonly HashSet<MonoBehaviour> started = new();
    internal static List<GameObject> objects = new();
    private static string pendingScene;
    private static bool inFrame;

    public static string activeSceneName { get; private set; }

    /// <summary>
    /// The host registers the code that builds each scene's objects and sets their fields.
    /// </summary>
    public static void Register(string sceneName, Action builder) => builders[sceneName] = builder;

    public static void LoadScene(string sceneName)
    {
      if (inFrame)
      {
        pendingScene = sceneName;
        return;
      }
      foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
        Send(behaviour, "OnDestroy");
      objects = new List<GameObject>();
      started.Clear();
      activeSceneName = sceneName;
      builders[sceneName]();
      var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
      foreach (var behaviour in behaviours)
        Send(behaviour, "Awake");
      foreach (var behaviour in behaviours)
        Start(behaviour);
    }

    /// <summary>
    /// Runs one frame: Update of each behaviour whose object is active, Start first for new ones.
    /// </summary>
    public static void Frame(float deltaTime)
    {
      Time.deltaTime = deltaTime;
      inFrame = true;
      foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy))
      {
        Start(behaviour);
        Send(behaviour, "Update");
      }
      inFrame = false;
      if (pendingScene != null)
      {
        var sceneName = pendingScene;
        pendingScene = null;
        LoadScene(sceneName);
      }
    }

    private static void Start(MonoBehaviour behaviour)
    {
      if (started.Add(behaviour))
        Send(behaviour, "Start");
    }

    internal static void Send(MonoBehaviour behaviour, string message) => behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
  }
}
