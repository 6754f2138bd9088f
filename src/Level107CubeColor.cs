/// <summary>
/// The colours a cube steps through.
/// </summary>
public enum Level107CubeColor
{
    RED,
    GREEN,
    BLUE,
    YELLOW
}
