using UnityEngine;

/// <summary>
/// Base of anything that walks; isWalking drives its run animation.
/// </summary>
public class MovingCharacter : MonoBehaviour
{
  public bool isWalking;
}
