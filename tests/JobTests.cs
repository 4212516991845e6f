/*
 * The tests drive the game through Program's text commands (click, mouse, move, wait, interact)
 * and check the text that Program.Screen returns, along with scene names, saved progress and
 * objects found in the scene. Each test gets a fresh persistent-data folder and a restarted
 * program, so it begins with no saved progress. Unlock writes progress and restarts so the menu
 * reads it, while Win and the GameField test call game methods directly. Parallel runs are
 * disabled because Program, Level.Instance, HomeScreenLevelUI.CurrentLevel and
 * Application.persistentDataPath are static and shared.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as example/ does, with its progress in a new folder.
public class JobTests
{
  public JobTests()
  {
    // With a new empty folder, GameDataManager.Load finds no save, which J3 relies on to see
    // MaxLevel 1.
    Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    // Resets the mouse so a position left by an earlier test cannot change where the player faces.
    Input.mousePosition = Vector3.zero;
    Program.Start();
  }

  /// <summary>
  /// Commands run in order, and only the screen after the last one is returned.
  /// </summary>
  private static string Run(params string[] commands)
  {
    foreach(var command in commands)
      Program.Command(command);
    return Program.Screen();
  }

  /// <summary>
  /// Indexing the array throws when no object of type T exists.
  /// </summary>
  private static T Find<T>() => Object.FindObjectsOfType<T>()[0];

  private static void Unlock(int level)
  {
    // The restart is needed because the menu takes its unlocked levels and its selected level from
    // the save when the program starts, as J2 shows with CurrentLevel 2.
    GameDataManager.Save(new GameModel { MaxLevel = level });
    Program.Start();
  }

  private static void Win()
  {
    // Kills continue until the status leaves Playing; on level 1 this takes three kills, matching
    // the EnemyBar 3/3 seen in J9.
    while(Level.Instance.GameStatus == GameStatusEnum.Playing)
      Level.Instance.KillEnemy();
  }

  [Fact]
  public void J1_PlayLoadsTheSelectedLevelAndExitQuits()
  {
    Unlock(2);
    Assert.Contains($"label BulletsBar {LevelMap.GetLevelMap(2).Bullets}\n", Run("click Play"));
    Assert.Equal("Game1", SceneManager.activeSceneName);
    bool quit = false;
    Application.quitting += () => quit = true;
    // The first Exit returns from the level to the menu, as J11 shows, and the second one quits.
    Run("click Exit", "click Exit");
    Assert.True(quit);
  }

  [Fact]
  public void J2_SelectorOffersUnlockedLevelsAndHighlightsTheClickedOne()
  {
    Unlock(2);
    Assert.Equal(2, HomeScreenLevelUI.CurrentLevel);
    var screen = Run("click 1");
    Assert.Equal(1, HomeScreenLevelUI.CurrentLevel);
    // The selected level's button and the other unlocked one get different colours, and the locked
    // level 3 uses DisabledButton.
    Assert.Contains("button LevelButton '1' RGBA(0.150, 0.600, 0.920, 1.000)\nbutton LevelButton '2' RGBA(0.300, 0.300, 0.300, 1.000)\nbutton DisabledButton '3'", screen);
    // A locked level's button selects nothing.
    Run("click 3");
    Assert.Equal(1, HomeScreenLevelUI.CurrentLevel);
  }

  [Fact]
  public void J3_ProgressIsSavedAsJsonAndANewGameHasLevelOne()
  {
    Assert.Equal(1, GameDataManager.Load().MaxLevel);
    GameDataManager.Save(new GameModel { MaxLevel = 3 });
    // Single asserts that saving writes exactly one file, and that its JSON holds only MaxLevel.
    Assert.Equal("{\"MaxLevel\":3}", File.ReadAllText(Directory.GetFiles(Application.persistentDataPath).Single()));
    Assert.Equal(3, GameDataManager.Load().MaxLevel);
  }

  [Fact]
  public void J4_LevelStartsWithItsMapBulletsAndEnemies()
  {
    Unlock(3);
    var map = LevelMap.GetLevelMap(3);
    var screen = Run("click Play");
    Assert.Contains($"label BulletsBar {map.Bullets}\nlabel EnemyBar 0/{map.Enemies.Count}\n", screen);
    Assert.Contains("cells 9 enemies 2\n", screen);
  }

  [Fact]
  public void J5_MovingRevealsCellsAndEnemiesOnce()
  {
    Run("click Play", "move 1 0 1");
    var cells = Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name.EndsWith("Cell")).ToList();
    // The Distinct check proves that no cell is created twice at the same position with the same
    // name, even though two differently named cells share (14, 0, 0).
    Assert.Equal(71, cells.Count);
    Assert.Equal(cells.Count, cells.Select(t => (t.gameObject.name, t.position)).Distinct().Count());
    Assert.Equal(2, cells.Count(t => t.position == new Vector3(14, 0, 0)));
    var enemy = Find<EnemyGameObject>();
    Assert.Equal(new Vector3(8, 4, -4), enemy.transform.position);
    Assert.Same(Find<PlayerGameObject>(), enemy.player);
  }

  [Fact]
  public void J6_MoveWalksAtSpeedFacesTheMouseAndDrivesTheAnimator()
  {
    var screen = Run("click Play", "mouse 5 0", "move 0 2 1");
    // Input y maps to world z, and the mouse at (5, 0) turns the player to face +x while it walks
    // along z.
    Assert.Contains("player (0.00, 0.00, 7.00) facing (1.00, 0.00, 0.00) walking True", screen);
    Assert.True(Find<Animator>().GetBool("RunFWD"));
    Run("wait 0.1");
    // The RunFWD flag clears once no more movement is applied.
    Assert.False(Find<Animator>().GetBool("RunFWD"));
  }

  [Fact]
  public void J7_InteractRaisesTheInteractAction()
  {
    Run("click Play");
    bool raised = false;
    Find<GameInput>().OnInteractAction += (sender, e) => raised = true;
    Run("interact");
    Assert.True(raised);
  }

  [Fact]
  public void J8_TimerFillsTheClockAndLosesTheLevel()
  {
    var time = LevelMap.GetLevelMap(1).LevelTime;
    // The Clock bar shows elapsed time as a fraction of LevelTime, so half the time gives 0.50.
    Assert.Contains("bar Clock 0.50", Run("click Play", $"wait {time / 2}"));
    var screen = Run($"wait {time}");
    Assert.Contains("button Retry", screen);
    // After 1.5 times LevelTime in all, the bar stays at 1.00 instead of passing full.
    Assert.Contains("bar Clock 1.00\n", screen);
    Assert.Contains("status GameOver", screen);
  }

  [Fact]
  public void J9_KillingEveryEnemyWinsOnceAndUnlocksTheNextLevel()
  {
    Run("click Play");
    Level.Instance.KillEnemy();
    Assert.Contains("label EnemyBar 1/3\n", Program.Screen());
    Win();
    // The timer stops with the win, so it never turns it into a loss.
    var screen = Run("wait 61");
    Assert.Contains("label EnemyBar 3/3\n", screen);
    Assert.Contains("button Next", screen);
    Assert.Contains("status Win", screen);
    // Winning level 1 saves MaxLevel 2.
    Assert.Equal(2, GameDataManager.Load().MaxLevel);
  }

  [Fact]
  public void J10_HitAndAddHealthMoveTheLifeBar()
  {
    Run("click Play");
    var shooter = Find<Shooter>();
    shooter.Hit();
    // One hit leaves 0.67, two thirds of full. It is still 0.67 after AddHealth(5) and a second
    // hit, so the added health did not raise the bar above full.
    Assert.Contains("bar LifeBar 0.67\n", Program.Screen());
    shooter.AddHealth(5);
    shooter.Hit();
    Assert.Contains("bar LifeBar 0.67\n", Program.Screen());
  }

  [Fact]
  public void J11_ExitRetryAndNextLoadTheirScenes()
  {
    Run("click Play");
    Level.Instance.GameOver();
    // Retry restarts the same level, so CurrentLevel stays 1.
    Assert.Contains("status Playing", Run("click Retry"));
    Assert.Equal(1, HomeScreenLevelUI.CurrentLevel);
    Win();
    // Next loads level 2, which the bullet count matches.
    Assert.Contains($"label BulletsBar {LevelMap.GetLevelMap(2).Bullets}\n", Run("click Next"));
    Run("click Exit");
    Assert.Equal("MainMenuScene", SceneManager.activeSceneName);
  }

  [Fact]
  public void GameFieldYieldsEachCellAndEnemyOnceInsideTheMap()
  {
    var field = new GameField(1, new EnemySO[0]);
    field.cells[8][5].BlockType = 11;
    var cells = field.GetCellsAround(0, 0, 4).ToList();
    Assert.Equal(49, cells.Count);
    Assert.Contains(new BlockPoint(1, 0, (int)BlockTypes.Wall), cells);
    // A second identical query yields nothing, because each cell is handed out only once.
    Assert.Empty(field.GetCellsAround(0, 0, 4));
    // The window at the right edge comes as a wall, then the window.
    Assert.Equal(new[] { 2, 3 }, field.GetCellsAround(7, 0, 1).Select(p => p.blocktype));
    // The corner's window is cut at the map's edges.
    Assert.Equal(16, field.GetCellsAround(-7, -5, 4).Count());
    Assert.Equal(new Vector3(-4, -4, 0), field.GetEnemiesAround(-7, -5, 4).Select(e => new Vector3(e.x, e.y, 0)).Single());
    // The enemy at (-4, -4) is yielded once, and a repeated query returns none.
    Assert.Empty(field.GetEnemiesAround(-7, -5, 4));
  }

  [Fact]
  public void SavingNeverLowersProgressAndStopsAtTheLastLevel()
  {
    Unlock(3);
    Run("click Play");
    Win();
    // Winning the last level, level 3, leaves MaxLevel at 3.
    Assert.Equal(3, GameDataManager.Load().MaxLevel);
    Run("click Exit", "click 1", "click Play");
    Win();
    // Replaying and winning level 1 does not lower the saved 3.
    Assert.Equal(3, GameDataManager.Load().MaxLevel);
  }

  [Fact]
  public void WallStopsThePlayerWhoSlidesAlongIt()
  {
    Run("click Play", "move 1 0 3");
    var player = Find<PlayerGameObject>().transform;
    // The wall stops x at 12.6 after three seconds of moving right.
    Assert.Equal(new Vector3(12.6f, 0, 0), player.position);
    Run("move 1 1 1");
    // A diagonal move then slides along z to 7, and x stays at 12.6.
    Assert.Equal(new Vector3(12.6f, 0, 7), player.position);
  }
}
