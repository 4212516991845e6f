using UnityEngine;

/// <summary>
/// What enemies know of the player.
/// </summary>
public interface IPlayer {
    Vector3 getLastPosition();
}
