/// <summary>
/// Which half of a shield a part is; a cell holds one part of each.
/// </summary>
public enum Level110ShieldPartState
{
    LEFT,
    RIGHT
}
