/*
 * Wraps the generated PlayerInputActions: enables the Player map on Awake, forwards each performed
 * Interact action as OnInteractAction, and lets callers poll normalized Move and Look vectors.
 * OnDestroy unsubscribes the handler and disables the map.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class GameInput : MonoBehaviour
{
  public event System.EventHandler OnInteractAction;

  private PlayerInputActions playerInputActions;

  private void Awake()
  {
    playerInputActions = new PlayerInputActions();

    playerInputActions.Player.Enable();

    playerInputActions.Player.Interact.performed += Interact_performed;
  }

  private void OnDestroy()
  {
    playerInputActions.Player.Interact.performed -= Interact_performed;
    playerInputActions.Player.Disable();
  }

  private void Interact_performed(InputAction.CallbackContext obj)
  {
    if (OnInteractAction != null)
    {
      OnInteractAction(this, System.EventArgs.Empty);
    }
  }

  public Vector2 GetMovementVectorNormalized()
  {
    Vector2 inputVector = playerInputActions.Player.Move.ReadValue<Vector2>();
    // Normalizing makes diagonal input as long as straight input; a zero vector stays zero.
    return inputVector.normalized;
  }

  public Vector2 GetLookVectorNormalized()
  {
    Vector2 inputVector = playerInputActions.Player.Look.ReadValue<Vector2>();
    inputVector = inputVector.normalized;
    return inputVector;
  }
}
