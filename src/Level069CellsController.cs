/*
 * Builds the 5×5 cell grid from its first 25 children in order. It finds the enabled cell under a
 * position and lets placed items repaint their cells. It completes the level when no empty,
 * enabled cell is left white.
 */
using UnityEngine;
using DG.Tweening;

public class Level069CellsController : MonoBehaviour
{
	public Level069Cell[,] cells;
	public Level069Item[] items;

	public LocationController controller;

	public int cellsLength { get; private set;}

	void Start()
	{
		cellsLength = 5;
		cells = new Level069Cell[cellsLength, cellsLength];
		for(int i = 0; i < cellsLength; i++)
		{
			for(int j = 0; j < cellsLength; j++)
			{
				cells[i, j] = transform.GetChild(MatrixToLine(i, j)).GetComponent<Level069Cell>();
				cells[i, j].column = i;
				cells[i, j].row = j;
			}
		}
	}

	int MatrixToLine(int column, int row)
	{
		// For example, column 2, row 3 maps to child index 2*5+3 = 13.
		return column*cellsLength+row;
	}

	public Level069Cell GetCell(Transform transform)
	{
		for(int i = 0; i < cellsLength; i++)
		{
			for(int j = 0; j < cellsLength; j++)
			{
				// The first enabled cell within 0.5 units wins; null if none.
				if(Vector2.Distance(transform.position, cells[i, j].transform.position) < 0.5f && !cells[i, j].isDisabled)
				{
					return cells[i, j];
				}
			}
		}
		return null;
	}

	public void CheckItems()
	{
		for(int i = 0; i < items.Length; i++)
		{
			if(items[i].GetParent() != null)
			{
				items[i].ChangeCellsColor(1f, items[i].GetParent());
			}
		}
	}

	public void CheckCells()
	{
		bool cellsNotChange = false;

		for(int i = 0; i < cellsLength; i++)
		{
			for(int j = 0; j < cellsLength; j++)
			{
				if(!cells[i, j].isDisabled)
				{
					// A cell holding an item is skipped, so only empty cells need to be colored.
					if(cells[i, j].transform.childCount > 0)
					{
						continue;
					}
					if(cells[i, j].State == Level069ColorState.WHITE)
					{
						cellsNotChange = true;
						break;
					}
				}
			}
			if(cellsNotChange)
			{
				break;
			}
			// Reached only if no column from 0 to 4 held an empty white cell.
			if(i == cellsLength - 1)
			{
				OpenDoor();
			}
		}
	}

	void OpenDoor()
	{
		for(int i = 0; i < items.Length; i++)
		{
			items[i].GetComponent<Collider2D>().enabled = false;
		}
		controller.CompleteLevel();
	}
}
