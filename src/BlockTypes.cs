/// <summary>
/// Map cell types; Level spawns cellObjects[type - 1] for each.
/// </summary>
public enum BlockTypes {
    Undefined = 0,
    Floor = 1,
    Wall = 2,
    Window = 3,
}
