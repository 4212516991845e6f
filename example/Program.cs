/*
 * Runs a text-driven host for the game. Start registers a builder for each of the two scenes and
 * loads the menu. Main then reads console lines, hands each to Command and prints Screen after it.
 * Command turns words into input: it holds the move binding for a run of 0.1-second frames,
 * presses the interact key, places the mouse, or invokes a button found by name or label. The
 * builders create objects with Make and MakeButton, and Set wires components together through
 * their private fields. The quitting flag stops both the read loop and any frame run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part that Unity plays: builds the two scenes in code, runs the frame loop and passes
/// typed commands in as input, printing what is on screen after each.
/// </summary>
public static class Program
{
  /// <summary>
  /// Must equal the Move action's binding string in PlayerInputActions, because the input stub
  /// looks values up by this exact string.
  /// </summary>
  public const string MoveBinding = "<Keyboard>/wasd";
  /// <summary>
  /// Masks are built as 1 &lt;&lt; layer, so the obstacle mask is 512 and the ground mask is 256.
  /// </summary>
  private const int GroundLayer = 8, ObstacleLayer = 9;
  /// <summary>
  /// BuildGame reassigns this each time Game1 loads, and Screen reads it only when a player exists.
  /// </summary>
  private static Transform floor;
  private static bool quit;

  public static void Main()
  {
    Start();
    Console.Write(Screen());
    string line;
    // Stops either after a quit or when input ends, since ReadLine gives null at end of input.
    while(!quit && (line = Console.ReadLine()) != null)
    {
      Command(line);
      Console.Write(Screen());
    }
  }

  public static void Start()
  {
    quit = false;
    // Application.Quit raises quitting, which stops this loop and any Frames run in progress.
    Application.quitting += () => quit = true;
    SceneManager.Register("MainMenuScene", BuildMainMenu);
    SceneManager.Register("Game1", BuildGame);
    // Registration must come first, because LoadScene calls whichever builder is stored under the
    // scene name.
    SceneManager.LoadScene("MainMenuScene");
  }

  /// <summary>
  /// click WORD, move X Y SECONDS, wait SECONDS, mouse X Y, interact.
  /// </summary>
  public static void Command(string line)
  {
    // RemoveEmptyEntries keeps argument indexes stable when words are separated by extra spaces. A
    // blank line gives an empty array, so FirstOrDefault is null and no case runs.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Parses with the invariant culture, so "0.5" reads the same on any locale. A missing argument
    // throws IndexOutOfRangeException.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    switch(words.FirstOrDefault())
    {
      case "click":
        // Takes the first active button whose object name or label text equals the word; for
        // example, "click 1" finds LevelButton by its label. Buttons under inactive parents are
        // not found, and when nothing matches the ?. skips the call.
        Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == words[1] || b.GetComponent<TextMeshProUGUI>()?.text == words[1])?.onClick.Invoke();
        break;
      case "move":
        // The value is held for the whole run and then reset to zero, so the player stops; "move 1
        // 0 0.5" gives five frames at (1, 0).
        InputSystem.Set(MoveBinding, new Vector2(Number(1), Number(2)));
        Frames(Number(3));
        InputSystem.Set(MoveBinding, new Vector2(0, 0));
        break;
      case "wait":
        Frames(Number(1));
        break;
      case "mouse":
        // In the stub camera's terms, x is an offset along +x and y an offset along +z from the
        // point under the camera.
        Input.mousePosition = new Vector3(Number(1), Number(2), 0);
        break;
      case "interact":
        // Fires the enabled actions bound to E at once, outside any frame.
        InputSystem.Press("<Keyboard>/e");
        break;
    }
  }

  private static void Frames(float seconds)
  {
    // The frame count is seconds / 0.1 rounded: 1 second gives 10 frames, and 0.04 seconds gives
    // none. Quit is checked before each frame.
    for(int i = 0; i < Math.Round(seconds / 0.1f) && !quit; i++)
      SceneManager.Frame(0.1f);
  }

  public static string Screen()
  {
    var screen = new StringBuilder($"scene {SceneManager.activeSceneName}\n");
    foreach(var button in Object.FindObjectsOfType<Button>())
      screen.AppendLine($"button {button.gameObject.name} '{button.GetComponent<TextMeshProUGUI>()?.text}' {button.GetComponent<Image>()?.color}");
    // Text that sits on a button is already printed with that button, so it is skipped here.
    foreach(var label in Object.FindObjectsOfType<TextMeshProUGUI>().Where(l => l.GetComponent<Button>() == null))
      screen.AppendLine($"label {label.gameObject.name} {label.text}");
    // Only images not on buttons count as bars; their fillAmount is printed to two decimals.
    foreach(var bar in Object.FindObjectsOfType<Image>().Where(i => i.GetComponent<Button>() == null))
      screen.AppendLine($"bar {bar.gameObject.name} {bar.fillAmount:F2}");
    // Only Game1 builds a player, so this block, and the use of floor inside it, is skipped on the
    // menu.
    var player = Object.FindObjectsOfType<PlayerGameObject>().FirstOrDefault();
    if(player != null)
    {
      int enemies = Object.FindObjectsOfType<EnemyGameObject>().Length;
      screen.AppendLine($"player {player.transform.position} facing {player.transform.forward} walking {player.isWalking}");
      // Takes the cell count as the floor's children minus the active enemies: 168 children and 3
      // enemies print cells 165.
      screen.AppendLine($"cells {floor.childCount - enemies} enemies {enemies}");
      screen.AppendLine($"status {Level.Instance.GameStatus}");
    }
    return screen.ToString();
  }

  /// <summary>
  /// Sets serialized fields, as Unity's scene loader does.
  /// </summary>
  private static T Set<T>(T target, params (string name, object value)[] fields)
  {
    // A name that is not found makes GetField return null, and the call then throws. Private
    // fields declared in a base class are not found on the derived type.
    foreach(var (name, value) in fields)
      target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    return target;
  }

  private static GameObject Make(string name, Transform parent = null, int layer = 0)
  {
    // Physics casts test each box against 1 << its object's layer, so this layer decides which
    // masks see the object.
    var gameObject = new GameObject(name) { layer = layer };
    gameObject.transform.parent = parent;
    return gameObject;
  }

  private static Button MakeButton(string name, string label, Transform parent = null)
  {
    var gameObject = Make(name, parent);
    // The label and image share the button's object, which lets Command and Screen reach them with
    // GetComponent.
    gameObject.AddComponent<TextMeshProUGUI>().text = label;
    gameObject.AddComponent<Image>();
    return gameObject.AddComponent<Button>();
  }

  /// <summary>
  /// Prefabs sit under an inactive holder, so they take no part in frames or physics.
  /// </summary>
  private static Transform Prefabs()
  {
    // Each call makes a new holder. Because Screen and click search only active objects, they skip
    // everything under it.
    var prefabs = Make("Prefabs");
    prefabs.SetActive(false);
    return prefabs.transform;
  }

  private static Transform Box(GameObject gameObject, Vector3 center, Vector3 size)
  {
    // The centre is an offset from the object's position. A wall cell's box at (0, 1, 0) with size
    // 2 spans heights 0 to 2 above its cell.
    var collider = gameObject.AddComponent<BoxCollider>();
    collider.center = center;
    collider.size = size;
    return gameObject.transform;
  }

  private static void BuildMainMenu()
  {
    // Each tuple name must match a field on MainMenuUI exactly, or Set throws.
    Set(Make("MainMenu").AddComponent<MainMenuUI>(), ("playButton", MakeButton("Play", "Play")), ("exitButton", MakeButton("Exit", "Exit")));
    var selector = Make("LevelSelector");
    var levelButton = MakeButton("LevelButton", "1", selector.transform);
    levelButton.gameObject.AddComponent<LevelLabelUI>().levelLabel = levelButton.GetComponent<TextMeshProUGUI>();
    // Kept under the inactive holder, so it appears on screen only as active copies, shown in the
    // dimmed colour set below.
    var disabledButton = MakeButton("DisabledButton", "", Prefabs());
    disabledButton.GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f, 0.5f);
    disabledButton.gameObject.AddComponent<LevelLabelUI>().levelLabel = disabledButton.GetComponent<TextMeshProUGUI>();
    Set(selector.AddComponent<HomeScreenLevelUI>(), ("levelSelector", selector.transform), ("levelButton", levelButton.transform), ("disabledButton", disabledButton.transform));
  }

  private static void BuildGame()
  {
    // The bullets bar subscribes in Start before Level.Start sets the bullets; the enemy bar starts after Level.
    var bulletsBar = Make("BulletsBar");
    var level = Make("Level").AddComponent<Level>();
    var enemyBar = Make("EnemyBar");
    var lifeBar = Make("LifeBar");
    var clock = Make("Clock");
    var exitButton = MakeButton("Exit", "Exit");
    var gameOver = Make("GameOver");
    Make("GameOverText", gameOver.transform).AddComponent<TextMeshProUGUI>().text = "Game over";
    var retryButton = MakeButton("Retry", "Retry", gameOver.transform);
    var gameWin = Make("GameWin");
    Make("GameWinText", gameWin.transform).AddComponent<TextMeshProUGUI>().text = "You win";
    var nextButton = MakeButton("Next", "Next", gameWin.transform);
    var player = Make("Player");
    // As a child of the player, the camera follows it 10 units above, and ScreenPointToRay casts
    // downward from there.
    var camera = Make("Camera", player.transform);
    camera.transform.localPosition = new Vector3(0, 10, 0);
    var gameInput = Make("GameInput").AddComponent<GameInput>();
    // The box spans heights -1 to 0, so the walkable top is at y = 0; it covers -100 to 100 on x
    // and z.
    floor = Box(Make("Floor", null, GroundLayer), new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
    var prefabs = Prefabs();
    var wall = new Vector3(2, 2, 2);
    // The order follows BlockTypes minus one: Floor 0, Wall 1, Window 2. The floor cell has no
    // box, so only walls and windows stop movement.
    var cells = new[] { Make("FloorCell", prefabs).transform, Box(Make("WallCell", prefabs, ObstacleLayer), Vector3.up, wall), Box(Make("WindowCell", prefabs, ObstacleLayer), Vector3.up, wall) };
    // The unit box stays on layer 0, so it is outside both masks but is still hit by CapsuleCast,
    // which uses all layers.
    var enemy = Box(Make("Enemy", prefabs), Vector3.zero, new Vector3(1, 1, 1));
    enemy.gameObject.AddComponent<EnemyGameObject>();

    var playerObject = Set(player.AddComponent<PlayerGameObject>(), ("gameInput", gameInput), ("level", level), ("mainCamera", camera.AddComponent<Camera>()),
      ("obstacleLayerMask", (LayerMask)(1 << ObstacleLayer)), ("groundLayerMask", (LayerMask)(1 << GroundLayer)));
    var shooter = player.AddComponent<Shooter>();
    player.AddComponent<PlayerAnimator>().character = playerObject;
    // LoadScene sends Awake only after the builder returns, so the order of AddComponent here does
    // not affect lookups made in Awake.
    player.AddComponent<Animator>();
    Set(bulletsBar.AddComponent<BulletsBarUI>(), ("bulletsLabel", bulletsBar.AddComponent<TextMeshProUGUI>()), ("player", shooter));
    Set(enemyBar.AddComponent<EnemyBarUI>(), ("enemiesLabel", enemyBar.AddComponent<TextMeshProUGUI>()), ("level", level));
    Set(lifeBar.AddComponent<LifeBarUI>(), ("lifeImage", lifeBar.AddComponent<Image>()), ("shooter", shooter));
    Set(clock.AddComponent<GameClockUI>(), ("timerImage", clock.AddComponent<Image>()));
    Set(level, ("floor", floor), ("player", playerObject), ("playerShooter", shooter), ("cellObjects", cells),
      ("enemyTypes", new[] { new EnemySO { enemyType = EnemyTypeEnum.Enemy1, prefab = enemy } }),
      ("gameOverUI", gameOver.AddComponent<GameOverUI>()), ("gameWinUI", gameWin.AddComponent<GameWinUI>()),
      ("exitButtonUI", exitButton), ("retryButtonUI", retryButton), ("nextButtonUI", nextButton));
  }
}
