/// <summary>
/// Colour of a stone in the board game of level 043; numbered like Turn, so the player's stones
/// are black and the enemy's white.
/// </summary>
public enum State {
    BLACK,
    WHITE
}
