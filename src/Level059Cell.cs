/*
 * Grid cell holding a state and a column/row; its id is row * 6 + column, so row 2, column 3 gives
 * 15.
 */
using UnityEngine;


public class Level059Cell : MonoBehaviour
{
    public CellState state;

    public int column;
    public int row;

    private int maxColumns = 6;

    public int GetCellId()
    {
        return row * maxColumns + column;
    }
}
