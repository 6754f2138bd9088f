/// <summary>
/// The picture the level 087 monitor shows, in the order of its icons: a click steps to the next
/// one and wraps back to UNLOCK. DOOR lets the doorway open; LINES frees the monitor once the
/// gears run.
/// </summary>
public enum Level087PicType
{
    UNLOCK,
    DOOR,
    LINES
}
