/// <summary>
/// Whose move it is in the board game of level 043; numbered like State.
/// </summary>
public enum Turn {
    PLAYER,
    ENEMY
}
