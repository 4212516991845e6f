using UnityEngine;

/// <summary>
/// A spawned enemy; Level hands it the player.
/// </summary>
public class EnemyGameObject : MonoBehaviour
{
  public IPlayer player;
}
