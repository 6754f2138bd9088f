/// <summary>
/// The stages an item grows through; the value indexes Level095CellsController.stages.
/// </summary>
public enum Level095ItemType
{
    FIRST_STAGE,
    SECOND_STAGE,
    THIRD_STAGE,
    FOURTH_STAGE,
    FIFTH_STAGE,
    SIXTH_STAGE,
    SEVENTH_STAGE
}
