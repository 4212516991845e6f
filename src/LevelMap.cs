using System.Collections.Generic;

/// <summary>
/// The levels' data. Each map is drawn as text rows: '#' a wall, 'o' a window, '.' a floor cell,
/// 'e' a floor cell with an enemy; the player starts on the centre cell.
/// </summary>
public class LevelMap
{
  private static readonly (float time, int bullets, string[] rows)[] levels =
  {
    (60f, 10, new[]
    {
      "###############",
      "#..e..........#",
      "#.............#",
      "#..........e..#",
      "#.............#",
      "#.............o",
      "#.............#",
      "#.............#",
      "#...e.........#",
      "#.............#",
      "###############",
    }),
    (90f, 15, new[]
    {
      "###############",
      "#e...........e#",
      "#.............#",
      "#...###.......#",
      "#.............#",
      "o.............#",
      "#.........#...#",
      "#.........#...#",
      "#.............#",
      "#e...........e#",
      "###############",
    }),
    (120f, 25, new[]
    {
      "#######o#######",
      "#e.....#.....e#",
      "#.............#",
      "#..#.......#..#",
      "#......e......#",
      "#.............#",
      "#......e......#",
      "#..#.......#..#",
      "#.............#",
      "#e...........e#",
      "###############",
    }),
  };

  public int MapWidth { get; private set; }
  public int MapHeight { get; private set; }
  /// <summary>
  /// BlockTypes values indexed as Map[column, row].
  /// </summary>
  public int[,] Map { get; private set; }
  /// <summary>
  /// Enemies at raw map indices.
  /// </summary>
  public List<Enemy> Enemies { get; private set; } = new();
  public float LevelTime { get; private set; }
  public int Bullets { get; private set; }

  /// <summary>
  /// Builds a new map each time, since GameField moves the enemies it hands out.
  /// </summary>
  public static LevelMap GetLevelMap(int level)
  {
    var (time, bullets, rows) = levels[level - 1];
    var map = new LevelMap { LevelTime = time, Bullets = bullets, MapWidth = rows[0].Length, MapHeight = rows.Length };
    map.Map = new int[map.MapWidth, map.MapHeight];
    for(int row = 0; row < map.MapHeight; row++)
    {
      for(int column = 0; column < map.MapWidth; column++)
      {
        char c = rows[row][column];
        map.Map[column, row] = (int)(c == '#' ? BlockTypes.Wall : c == 'o' ? BlockTypes.Window : c == '.' || c == 'e' ? BlockTypes.Floor : BlockTypes.Undefined);
        if(c == 'e')
          map.Enemies.Add(new Enemy(column, row, EnemyTypeEnum.Enemy1));
      }
    }
    return map;
  }

  public static int MaxLevel()
  {
    return levels.Length;
  }
}
