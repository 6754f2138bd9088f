/// <summary>
/// The colour of a level 069 cell or item; a WHITE cell is not yet painted.
/// </summary>
public enum Level069ColorState
{
	WHITE,
	BLUE,
	RED,
	PURPLE,
	YELLOW,
	GREEN
}
