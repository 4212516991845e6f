/*
 * Shows kills against the level's total enemy count as "killed/total", seeding the text at start
 * and updating it on each kill event.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EnemyBarUI : MonoBehaviour
{
  [SerializeField] private TextMeshProUGUI enemiesLabel;
  [SerializeField] private Level level;

  void Start()
  {
    // Level.GetEnemyCount gives 0 while the level's field is not built yet.
    enemiesLabel.text = $"0/{level.GetEnemyCount()}";
    level.OnEnemyKilled += Level_OnEnemyKilled;
  }

  private void Level_OnEnemyKilled(object sender, Level.OnEnemyKilledEventArgs e)
  {
    enemiesLabel.text = $"{e.KilledEnemies}/{level.GetEnemyCount()}";
  }
}
