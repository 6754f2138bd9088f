/*
 * One layer of a 6x6 grid. It fetches and indexes its cells from its child objects and can fade
 * the wall graphics in or out.
 */
using UnityEngine;
using DG.Tweening;

public class Level059Field : MonoBehaviour
{
    public Level059Cell[] cells;

    private int maxColumns = 6;

    void Start()
    {
        // Replaces any array assigned in the inspector. The child at index id must be the cell at
        // that position, so children are expected in row-major order.
        cells = new Level059Cell[maxColumns * maxColumns];
        for (int column = 0; column < maxColumns; column++)
        {
            for (int row = 0; row < maxColumns; row++)
            {
                // Row-major order: column 4, row 1 gives 1 * 6 + 4 = 10.
                int cellId = GetCellId(column, row);
                cells[cellId] = transform.GetChild(cellId).GetComponent<Level059Cell>();
                cells[cellId].column = column;
                cells[cellId].row = row;
            }
        }
    }


    public int GetCellId(int column, int row)
    {
        return row * maxColumns + column;
    }


    public void ChangeFieldState(bool show)
    {
        int fadeValue;
        if (show)
            fadeValue = 1;
        else
            fadeValue = 0;

        for (int a = 0; a < cells.Length; a++)
        {
            // Only wall cells that have a child are affected. The child's sprite fades to alpha 1
            // when shown and 0 when hidden.
            if (cells[a].transform.childCount > 0 && cells[a].GetComponent<Level059Cell>().state == CellState.WALL)
                cells[a].transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(fadeValue, 0.5f);
        }
    }
}
