/// <summary>
/// A block that the player can interact with.
/// </summary>
public interface IFloorBlock {
}
