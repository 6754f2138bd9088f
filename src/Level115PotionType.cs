/// <summary>
/// The potion a glass holds; Level115EmptyGlass sends the first letter of the name to the kettle.
/// </summary>
public enum Level115PotionType
{
    NONE,
    RED,
    ORANGE,
    YELLOW,
    GREEN,
    BLUE,
    PURPLE
}
