using UnityEngine.InputSystem;

/// <summary>
/// The Player action map as the input system generates it from the input asset, cut to what
/// GameInput calls.
/// </summary>
public class PlayerInputActions
{
  private readonly InputAction m_Player_Move = new InputAction("Move", "<Keyboard>/wasd");
  private readonly InputAction m_Player_Look = new InputAction("Look", "<Mouse>/delta");
  private readonly InputAction m_Player_Interact = new InputAction("Interact", "<Keyboard>/e");

  public struct PlayerActions
  {
    private PlayerInputActions m_Wrapper;
    public PlayerActions(PlayerInputActions wrapper) { m_Wrapper = wrapper; }
    public InputAction Move => m_Wrapper.m_Player_Move;
    public InputAction Look => m_Wrapper.m_Player_Look;
    public InputAction Interact => m_Wrapper.m_Player_Interact;
    public void Enable() { Move.Enable(); Look.Enable(); Interact.Enable(); }
    public void Disable() { Move.Disable(); Look.Disable(); Interact.Disable(); }
  }
  public PlayerActions Player => new PlayerActions(this);
}
