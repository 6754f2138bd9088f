/// <summary>
/// The kind of a maze cell in level 59: open, a wall the sun cannot enter, or the exit that ends
/// the level.
/// </summary>
public enum CellState {
    EMPTY,
    WALL,
    EXIT
}
