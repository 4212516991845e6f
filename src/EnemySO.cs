using UnityEngine;

/// <summary>
/// An enemy type and the prefab spawned for it.
/// </summary>
public class EnemySO : ScriptableObject
{
  public EnemyTypeEnum enemyType;
  public Transform prefab;
}
