// Stand-in for the Unity engine: time, the animator, the application and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
  public static class Time
  {
    public static float deltaTime { get; internal set; }
  }

  public class Animator : Component
  {
    private readonly Dictionary<string, bool> bools = new();

    public void SetBool(string name, bool value) => bools[name] = value;

    public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
  }

  public static class Application
  {
    /// <summary>
    /// Raised by Quit; the host ends on it.
    /// </summary>
    public static event Action quitting;

    /// <summary>
    /// The host and tests may point it elsewhere.
    /// </summary>
    public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game")).FullName;

    public static void Quit() => quitting?.Invoke();
  }

  /// <summary>
  /// Public fields to and from JSON, handed on to System.Text.Json.
  /// </summary>
  public static class JsonUtility
  {
    private static readonly JsonSerializerOptions options = new() { IncludeFields = true };

    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
  }
}
