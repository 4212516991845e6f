/*
 * Runs one level scene: builds a GameField for the level chosen on the home screen, reveals the
 * floor around the start and around the player as it moves, counts down the level time and counts
 * kills. It ends in GameOver when the timer runs out, and in GameWin with progress saved once
 * kills reach the enemy count. The static Instance is set only in Start, so code reading it
 * earlier finds no value from this object. Buttons reload scenes by name to exit, retry or go to
 * the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
  public class OnEnemyKilledEventArgs:System.EventArgs
  {
    public int KilledEnemies;
  }
  public event System.EventHandler<OnEnemyKilledEventArgs> OnEnemyKilled;
  [SerializeField] private Transform floor;
  [SerializeField] private EnemySO[] enemyTypes;
  [SerializeField] private PlayerGameObject player;
  [SerializeField] private Shooter playerShooter;
  [SerializeField] private Transform[] cellObjects;
  [SerializeField] private GameOverUI gameOverUI;
  [SerializeField] private GameWinUI gameWinUI;
  [SerializeField] private Button exitButtonUI;
  [SerializeField] private Button retryButtonUI;
  [SerializeField] private Button nextButtonUI;

  private GameField gameField;
  private int KilledEnemies = 0;
  private float gamePlayingTimer;
  private System.Random random = new System.Random();
  public GameStatusEnum GameStatus=GameStatusEnum.Playing;
  public static Level Instance;

  private void Awake()
  {
    exitButtonUI.onClick.AddListener(ExitClick);
    retryButtonUI.onClick.AddListener(RetryClick);
    nextButtonUI.onClick.AddListener(NextClick);
  }

  void Start()
  {
    Instance = this;
    gameOverUI?.Hide();
    gameWinUI?.Hide();
    // SpawnFloorBlocks and GetGamePlayingTimeNormalized both read gameField, so they need this
    // step to have run.
    gameField = new GameField(HomeScreenLevelUI.CurrentLevel, enemyTypes);
    gamePlayingTimer = gameField.Map.LevelTime;
    // Reveals the area around the origin with radius 2 before the player has moved.
    SpawnFloorBlocks(0f,0f,2);
    playerShooter.SetBullets(gameField.Map.Bullets);
    // Raises the initial zero count to whoever has subscribed yet.
    OnEnemyKilled?.Invoke(this,new OnEnemyKilledEventArgs {KilledEnemies = 0});
  }

  private void Update()
  {
    if(GameStatus == GameStatusEnum.Playing)
    {
      // The timer counts down from the map's LevelTime and stops once status leaves Playing.
      gamePlayingTimer-=Time.deltaTime;
      if(gamePlayingTimer <= 0f)
      {
        GameOver();
      }
    }
  }

  private void ExitClick()
  {
    SceneManager.LoadScene("MainMenuScene");
  }

  private void RetryClick()
  {
    SceneManager.LoadScene("Game1");
  }

    private void NextClick()
  {
    // Only the static level number changes; reloading Game1 makes Start read it.
    HomeScreenLevelUI.CurrentLevel++;
    SceneManager.LoadScene("Game1");
  }

  public void SpawnFloorBlocks(float x, float y, int radius)
  {
    // World positions are 2 units per cell, so they are halved: x=3 gives round(1.75)=2.
    int offsetX = (int)Mathf.Round((x+0.5f)/2f);
    int offsetY = (int)Mathf.Round((y+0.5f)/2f);
    foreach(var blockpoint in gameField.GetCellsAround(offsetX, offsetY, radius))
    {
      InitFloorCell(blockpoint);
    }
    foreach(var enemy in gameField.GetEnemiesAround(offsetX, offsetY, radius))
    {
      InitEnemy(enemy);
    }
  }

  private void InitFloorCell(BlockPoint blockpoint)
  {
    // Block type codes start at 1: code 1 picks cellObjects[0].
    Transform cellTransform = Instantiate(cellObjects[blockpoint.blocktype - 1], floor);
    cellTransform.localPosition = new Vector3(blockpoint.x*2, 0, blockpoint.y*2);
  }

  private void InitEnemy(Enemy enemy)
  {
    var enemySO = gameField.GetEnemySO(enemy.enemyType);
    if(enemySO!=null)
    {
      Transform enemyTransform = Instantiate(enemySO.prefab, floor);
      // Grid coordinates are doubled to match the 2-unit cell spacing; enemies spawn 4 units up.
      enemyTransform.localPosition = new Vector3(enemy.x*2, 4f, enemy.y*2);
      enemyTransform.GetComponent<EnemyGameObject>().player = player;
    }
  }

  public int GetEnemyCount()
  {
    return gameField?.GetEnemyCount() ?? 0;
  }

  public int GetKilledEnemyCount()
  {
    return KilledEnemies;
  }

  public void KillEnemy()
  {
    KilledEnemies++;
    OnEnemyKilled(this,new OnEnemyKilledEventArgs {KilledEnemies = KilledEnemies});
    if(KilledEnemies >= gameField.GetEnemyCount())
    {
      GameWin();
      SaveGame();
    }
  }

  public void GameOver()
  {
    // A zero timer makes the clock image show full.
    gamePlayingTimer = 0f;
    GameStatus = GameStatusEnum.GameOver;
    gameOverUI.Show();
  }

  public void GameWin()
  {
    gamePlayingTimer = 0f;
    GameStatus = GameStatusEnum.Win;
    gameWinUI.Show();
  }


  private void SaveGame()
  {
    var game = GameDataManager.Load();
    // Unlocks the next level only if the stored maximum is not already above this one: stored 3 at
    // level 3 gives 4, while stored 5 at level 3 keeps 5.
    game.MaxLevel = game.MaxLevel > gameField.CurrentLevel ? game.MaxLevel : gameField.CurrentLevel + 1;
    // Clamps to the highest level LevelMap reports.
    if(game.MaxLevel > LevelMap.MaxLevel())
      game.MaxLevel = LevelMap.MaxLevel();
    GameDataManager.Save(game);
  }

  public float GetGamePlayingTimeNormalized()
  {
    // Rises from 0 at start to 1 when time is out: with LevelTime 60 and 15 left, 1-15/60 = 0.75.
    return 1 - gamePlayingTimer/gameField.Map.LevelTime;
  }
}
