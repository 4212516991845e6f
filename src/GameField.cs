/*
 * Holds one level's grid of floor cells and its enemies, built from LevelMap, and reveals them a
 * square window at a time. Callers pass coordinates centered on the map, which are shifted by half
 * the width and height to index cells, and revealed items come back in centered coordinates. A
 * revealed cell is not returned again, since it is flagged visible, and a revealed enemy is
 * removed from the lookup cache.
 */
using System.Collections.Generic;
using UnityEngine;
using static LevelMap;

public class GameField
{
  EnemySO[] enemyTypes;

  public LevelMap Map { get; set; }
  public int CurrentLevel { get; protected set; }
  public List<List<FloorCell>> cells = new();
  private List<Enemy> enemies = new();
  /// <summary>
  /// Keyed by raw map indices as "XxY"; duplicate enemy positions in the map make Add throw.
  /// </summary>
  private Dictionary<string, Enemy> enemiesCache = new();

  public GameField(int level, EnemySO[] enemyTypes)
  {
    this.enemyTypes = enemyTypes;
    Map = LevelMap.GetLevelMap(level);
    CurrentLevel = level;
    InitGame();
    MakeEnemies();
  }

  private void InitGame()
  {
    cells.Clear();
    for(int i = 0; i < Map.MapWidth; i++)
    {
      List<FloorCell> row = new List<FloorCell>();
      for(int j = 0; j < Map.MapHeight; j++)
      {
        row.Add(new FloorCell { BlockType = Map.Map[i, j] });
      }
      cells.Add(row);
    }

  }

  private void MakeEnemies()
  {
    enemies.Clear();
    enemies.AddRange(Map.Enemies);
    foreach(var enemy in enemies)
    {
      enemiesCache.Add($"{enemy.x}x{enemy.y}", enemy);
    }
  }

  public IEnumerable<BlockPoint> GetCellsAround(int column, int row, int radius)
  {
    int xoffset = Map.MapWidth/2;
    int yoffset = Map.MapHeight/2;
    column = xoffset+column;
    row = yoffset+row;
    // The window runs from center-radius+1 to center+radius-1, clipped to the map: radius 2 at
    // index 5 covers 4, 5 and 6.
    for (int x = Mathf.Max(0, column - radius + 1); x < Mathf.Min(column+radius,Map.MapWidth); x++)
    {
      for (int y = Mathf.Max(0, row - radius + 1); y < Mathf.Min(row+radius,Map.MapHeight); y++)
      {
        if(cells[x][y].BlockType != (int)BlockTypes.Undefined && !cells[x][y].IsVisible)
        {
          cells[x][y].IsVisible = true;
          // A window cell yields an extra wall point before its own point.
          if(cells[x][y].BlockType==(int)BlockTypes.Window)
            yield return new BlockPoint(x-xoffset,y-yoffset,(int)BlockTypes.Wall);
          // Codes above 10 are drawn as walls.
          var blocktype = cells[x][y].BlockType > 10 ? (int)BlockTypes.Wall : cells[x][y].BlockType;
          yield return new BlockPoint(x-xoffset, y-yoffset, blocktype);
        }
      }
    }
  }

  public IEnumerable<Enemy> GetEnemiesAround(int column, int row, int radius)
  {
    int xoffset = Map.MapWidth/2;
    int yoffset = Map.MapHeight/2;
    column = xoffset+column;
    row = yoffset+row;
    for (int x = Mathf.Max(0, column - radius + 1); x < Mathf.Min(column+radius,Map.MapWidth); x++)
    {
      for (int y = Mathf.Max(0, row - radius + 1); y < Mathf.Min(row+radius,Map.MapHeight); y++)
      {
        var key = $"{x}x{y}";
        if(enemiesCache.ContainsKey(key))
        {
          // The enemy switches from map indices to centered coordinates before it is handed out.
          enemiesCache[key].x = x-xoffset;
          enemiesCache[key].y = y-yoffset;
          yield return enemiesCache[key];
          // Removal runs when the caller asks for the next item, so each enemy is handed out once.
          enemiesCache.Remove(key);
        }
      }
    }
  }

  public Enemy GetEnemyAt(int x, int y)
  {
    // Compares with each enemy's current x and y, which are map indices until the enemy is
    // revealed and centered afterwards.
    for (int i=0; i<enemies.Count; i++)
    {
      if(enemies[i].x==x && enemies[i].y == y)
        return enemies[i];
    }
    return null;
  }

  public EnemySO GetEnemySO(EnemyTypeEnum enemyType)
  {
    // Returns the first config whose type matches, or null if none does.
    foreach(var e in enemyTypes)
    {
      if(e.enemyType == enemyType) 
        return e;
    }
    return null;
  }

  public int GetEnemyCount()
  {
    return enemies.Count;
  }
}
