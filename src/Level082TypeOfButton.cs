/// <summary>
/// The digit a level 082 button stands for: Level082Controller compares it, as an int, with the
/// digit of the code for the button's line.
/// </summary>
public enum Level082TypeOfButton
{
    ZERO,
    ONE,
    TWO,
    THREE,
    FOUR,
    FIVE,
    SIX,
    SEVEN,
    EIGHT,
    NINE
}
