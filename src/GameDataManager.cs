using System.IO;
using UnityEngine;

/// <summary>
/// Loads and saves the player's progress as JSON under Application.persistentDataPath.
/// </summary>
public static class GameDataManager
{
  private const string FileName = "game.json";

  public static GameModel Load()
  {
    var path = Path.Combine(Application.persistentDataPath, FileName);
    // A new game has level 1 unlocked.
    if(!File.Exists(path))
      return new GameModel { MaxLevel = 1 };
    return JsonUtility.FromJson<GameModel>(File.ReadAllText(path));
  }

  public static void Save(GameModel game)
  {
    File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), JsonUtility.ToJson(game));
  }
}
