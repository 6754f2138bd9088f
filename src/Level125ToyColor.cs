/// <summary>
/// The colour of a toy; a tap cycles RED, GREEN, YELLOW, and the value indexes Level125Tree.colors.
/// </summary>
public enum Level125ToyColor
{
    RED,
    GREEN,
    YELLOW
}
