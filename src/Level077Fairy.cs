/*
 * Lets the player drag a path from one fairy through free grid cells to another fairy of the same
 * type. Each fairy records the cells of its own path, while the shared field.currentCell marks the
 * head of the path. Reaching a matching fairy completes both fairies and asks the field whether
 * all fairies are done. Ending the drag before that erases the path.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level077Fairy : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public Color color;
	public Level077Fairy.FairyType fairyType;
	public TutorialStar star;

	List<Level077Cell> cellsLine = new List<Level077Cell>();
	Vector3 mousePosition;
	int row, column;

	public enum FairyType
	{
		GREEN,
		RED,
		BLUE,
		PURPLE,
		ORANGE,
		YELLOW
	}

    public Level077Field field
    {
        get;
        set;
    }

    public bool isComplete
    {
        get;
        private set;
    }

	void Start()
	{
		Level077Cell cell = transform.parent.GetComponent<Level077Cell> ();
		row = cell.row;
		column = cell.column;
		star.Show ();
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!isComplete)
        {
            AudioManager.Instance.PlaySound("Tap");
            // The fairy's own cell is marked used and starts the path, so it is also reset if the
            // drag fails.
            field.currentCell = field.cells[row, column];
            field.currentCell.IsUsedCell = true;
            cellsLine.Add(field.currentCell);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isComplete)
        {
            if (field.currentCell != null)
            {
                mousePosition = Input.mousePosition;
                mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
                // Neighbours are tried in the order up, right, down, left, and the first one under
                // the pointer wins. The angle turns the current cell's line toward that neighbour.
                if (GetCell(field.currentCell.row - 1, field.currentCell.column))
                {
                    ChangeCurrentCell(field.currentCell.row - 1, field.currentCell.column, 90);
                }
                else if (GetCell(field.currentCell.row, field.currentCell.column + 1))
                {
                    ChangeCurrentCell(field.currentCell.row, field.currentCell.column + 1, 0);
                }
                else if (GetCell(field.currentCell.row + 1, field.currentCell.column))
                {
                    ChangeCurrentCell(field.currentCell.row + 1, field.currentCell.column, 270);
                }
                else if (GetCell(field.currentCell.row, field.currentCell.column - 1))
                {
                    ChangeCurrentCell(field.currentCell.row, field.currentCell.column - 1, 180);
                }
            }
        }
    }
    void ChangeCurrentCell(int row, int column, int angle)
    {
        // Any cell that is not PASS is expected to hold a fairy as its second child. A fairy of
        // another type leaves the path unchanged.
        if (field.cells[row, column].cellType != Level077CellType.PASS)
		{
			if (field.cells [row, column].transform.GetChild (1).GetComponent<Level077Fairy> ().fairyType == fairyType) 
			{
				Level077Fairy fairy = field.cells [row, column].fairy;
				isComplete = true;
				fairy.isComplete = true;
				star.Complete ();
				fairy.star.Complete ();
				AudioManager.Instance.PlaySound ("Spell");
				// The final segment is drawn on the current cell, pointing at the matching fairy.
				field.currentCell.line.GetComponent<SpriteRenderer> ().color = color;
				field.currentCell.line.DOScaleX (1, 0.1f);
				field.currentCell.line.eulerAngles = new Vector3 (0, 0, angle);
				for (int i = 0; i < cellsLine.Count; i++) {
					cellsLine [i].SplashLine ();
				}
				field.CheckFairy ();
				ClearList ();
				enabled = false;
			}
		}
		else
		{
			field.currentCell.line.GetComponent<SpriteRenderer>().color = color;
			field.currentCell.line.DOScaleX(1, 0.1f);
			field.currentCell.line.eulerAngles = new Vector3(0, 0, angle);
			// The drawn segment belongs to the cell being left, and the new cell becomes the head
			// of the path.
			field.currentCell = field.cells[row, column];
			field.currentCell.IsUsedCell = true;
			cellsLine.Add(field.currentCell);
		}
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isComplete)
        {
            AudioManager.Instance.PlaySound("Error");
            for (int i = 0; i < cellsLine.Count; i++)
            {
                cellsLine[i].ResetCell();
            }
            ClearList();
        }
    }

	void ClearList(){
		cellsLine.Clear ();
	}

	Level077Cell GetCell(int row, int column)
	{
		// A cell qualifies only if it is inside the grid, unused, and within 0.2 world units of
		// the pointer. A pointer lying between cells matches nothing.
		if (row >= 0 && row < field.fieldLength && column >= 0 && column < field.fieldLength
			&& !field.cells [row, column].IsUsedCell
			&& Vector2.Distance (mousePosition, field.cells [row, column].transform.position) < 0.2f) {
			return field.cells [row, column];
		} else {
			return null;
		}
	}
}
