/*
 * Moves the player on the ground plane from GameInput, turns it to face the point under the mouse,
 * and after each move asks Level to reveal floor and enemies within radius of the new position.
 * Capsule casts block movement; when the full direction is blocked, the player slides along x or z
 * alone if that axis is strong enough. The last walking direction feeds a short forward raycast
 * toward obstacles.
 */
using System;
using UnityEngine;

public class PlayerGameObject : MovingCharacter, IPlayer
{
  [SerializeField] private GameInput gameInput;
  [SerializeField] LayerMask obstacleLayerMask;
  [SerializeField] LayerMask groundLayerMask;
  [SerializeField] private Level level;
  [SerializeField] private Camera mainCamera;
  [SerializeField] private int moveSpeed = 7;

  private Vector3 lastInteractDir;

  private Vector3 lastPosition;

  public int radius = 4;

  private void Awake()
  {
    gameInput.OnInteractAction += GameInput_OnInteractAction;
  }

  private void GameInput_OnInteractAction(object sender, EventArgs e)
  {
  }
  private void Update()
  {
    HandleInteractions();
    HandleMovement();
  }

  private void HandleInteractions()
  {
    float interactDistance = 1f;
    if (Physics.Raycast(transform.position, lastInteractDir, out RaycastHit raycastHit, interactDistance, obstacleLayerMask))
    {
      raycastHit.transform.TryGetComponent(out IFloorBlock floorBlock);
    }
  }

  private void HandleMovement()
  {
    Vector2 inputVector = gameInput.GetMovementVectorNormalized();

    Vector3 moveDir = new Vector3(inputVector.x, 0, inputVector.y);

    // Turns toward the ground hit point with height flattened so the player stays upright; without
    // a hit, facing is kept.
    if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit raycastHit, 200, groundLayerMask))
    {
        Vector3 lookPosition = raycastHit.point - transform.position;
        transform.forward = new Vector3(lookPosition.x, 0f, lookPosition.z);
    }
    float moveDistance = moveSpeed * Time.deltaTime;
    float playerRadius = .01f;
    float playerHeight = .1f;
    bool canMove = !Physics.CapsuleCast(transform.position, transform.position + Vector3.up * playerHeight, playerRadius, moveDir, moveDistance);

    if (!canMove)
    {
      Vector3 moveDirX = new Vector3(moveDir.x, 0, 0).normalized;
      // An axis is tried only if its component exceeds 0.5 in size: input (0.7, 0.7) may slide
      // either way, while (0.3, 0.95) may slide only along z.
      canMove = (moveDir.x < -.5f || moveDir.x > +.5f) && !Physics.CapsuleCast(transform.position, transform.position + Vector3.up * playerHeight, playerRadius, moveDirX, moveDistance);

      if (canMove)
      {
        moveDir = moveDirX;
      }
      else
      {
        Vector3 moveDirZ = new Vector3(0, 0, moveDir.z).normalized;
        canMove = (moveDir.z < -.5f || moveDir.z > +.5f) && !Physics.CapsuleCast(transform.position, transform.position + Vector3.up * playerHeight, playerRadius, moveDirZ, moveDistance);

        if (canMove)
        {
          moveDir = moveDirZ;
        }
      }
    }

    if (canMove)
    {
      transform.position += moveDir * moveDistance;
    }
    // isWalking follows the input direction even when the move was blocked.
    isWalking = moveDir != Vector3.zero;

    if(isWalking)
    {
      lastInteractDir = moveDir;
    }

    lastPosition = transform.position;
    // Called every frame; cells and enemies already revealed are skipped by GameField, so they are
    // not spawned again.
    level.SpawnFloorBlocks(transform.position.x,transform.position.z,radius);
  }
  public Vector3 getLastPosition()
  {
    return lastPosition;
  }

}
