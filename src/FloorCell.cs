/// <summary>
/// Per-cell state: the block type code and whether the cell was already revealed.
/// </summary>
public class FloorCell
{
    public bool IsVisible { get; set; } = false;
    public int BlockType { get; set; } = (int)BlockTypes.Undefined;
}
