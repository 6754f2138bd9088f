/// <summary>
/// What a level 077 cell holds: a fairy, or a free cell a path may pass through.
/// </summary>
public enum Level077CellType
{
	FAIRY,
	PASS
}
