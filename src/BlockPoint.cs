/// <summary>
/// Cell position in centred grid coordinates plus the block type to spawn.
/// </summary>
public struct BlockPoint
{
    public int x { get; set; }
    public int y { get; set; }

    public int blocktype { get; set; }

    public BlockPoint(int x, int y, int blocktype)
    {
        this.x = x;
        this.y = y;
        this.blocktype = blocktype;
    }
}
