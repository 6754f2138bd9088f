/*
 * A draggable colored piece for the grid puzzle. Dropping it on an empty enabled cell parents it
 * there and tints nearby cells in its color, in a pattern set by its color whose offsets depend on
 * whether the column is even or odd. Picking it up clears those tints and lets the other placed
 * items repaint.
 */
using UnityEngine;
using DG.Tweening;

public class Level069Item : FreeDrag
{
	public Level069CellsController cellsController;
	public Level069ColorState state;
	public TutorialStar star;

	Vector3 startPos;

	void Start()
	{
		star.Show();
		startPos = transform.position;

		onBeginDrag.AddAction(() => {
			star.Complete();
			transform.DOScale(1.1f, 0.5f);
			// When lifted from a cell, its tints fade and reset to white and it leaves the cell;
			// then every placed item repaints, restoring cells it shared with the same color.
			Level069Cell cell = cellsController.GetCell(transform);
			if(cell != null)
			{
				ChangeCellsColor(0f, cell);
				transform.parent = cellsController.transform.parent;
				cellsController.CheckItems();
			}
		});

		onDrag.AddAction(() => {
			transform.position = new Vector3(transform.position.x, transform.position.y, -0.03f);
		});

		onEndDrag.AddAction(OnUseItem);
	}

	void OnUseItem()
	{
		Level069Cell cell = cellsController.GetCell(transform);
		// Only an empty cell accepts the item; otherwise it returns to its position at Start.
		if(cell != null && cell.transform.childCount == 0)
		{
			AudioManager.Instance.PlaySound("Tap");
			transform.parent = cell.transform;
			transform.DOLocalMove(Vector3.zero, 0.2f);
			transform.DOScale(1f, 0.2f).SetDelay(0.1f);
			ChangeCellsColor(1f,cell);
			// The win check runs after this item's colors are applied.
			cellsController.CheckCells();
		}
		else
		{
			transform.DOMove(startPos, 0.5f);
			transform.DOScale(1f, 0.5f);
		}
	}

	public void ChangeCellsColor(float alpha, Level069Cell cell)
	{
		Color color = Color.white;
		int column = cell.column;
		int row = cell.row;

		switch(state)
		{
			case Level069ColorState.BLUE:
				color = new Color(0f, 0.5f, 1f);
				int nextColumn = 0, nextRow = 0;

				// For example, BLUE at column 2, row 1 (even) tints (1,1), (2,2) and (3,2); at
				// column 1, row 1 (odd) it tints (0,2), (1,2) and (2,3).
				if(column % 2 == 0)
				{
					nextColumn = column-1;
					nextRow = row;
				}
				else
				{
					nextColumn = column-1;
					nextRow = row+1;
				}
				ChangeColor(nextColumn, nextRow, color, alpha);

				nextColumn = column;
				nextRow = row + 1;

				ChangeColor(nextColumn, nextRow, color, alpha);

				if(column % 2 == 0)
				{
					nextColumn = column+1;
					nextRow = row+1;
				}
				else
				{
					nextColumn = column+1;
					nextRow = row+2;
				}

				ChangeColor(nextColumn, nextRow, color, alpha);
				break;
				// RED tints two cells in column−1: rows row and row−1 for an even column, rows
				// row+1 and row for an odd one.
				case Level069ColorState.RED:
				color = new Color(1f, 0.15f, 0.5f);

				nextColumn = 0; nextRow = 0;

				if(column % 2 == 0)
				{
					nextColumn = column-1;
					nextRow = row;
				}
				else
				{
					nextColumn = column-1;
					nextRow = row+1;
				}
				ChangeColor(nextColumn, nextRow, color, alpha);

				if(column % 2 == 0)
				{
					nextColumn = column-1;
					nextRow = row-1;
				}
				else
				{
					nextColumn = column-1;
					nextRow = row;
				}
				
				ChangeColor(nextColumn, nextRow, color, alpha);
				break;

				case Level069ColorState.PURPLE:
				color = new Color(0.7f, 0.3f, 1f);

				nextColumn = 0; nextRow = 0;

				if(column % 2 == 0)
				{
					nextColumn = column;
					nextRow = row-1;
				}
				else
				{
					nextColumn = column;
					nextRow = row-1;
				}
				ChangeColor(nextColumn, nextRow, color, alpha);

				if(column % 2 == 0)
				{
					nextColumn = column-1;
					nextRow = row-1;
				}
				else
				{
					nextColumn = column-1;
					nextRow = row;
				}
				
				ChangeColor(nextColumn, nextRow, color, alpha);

				if(column % 2 == 0)
				{
					nextColumn = column+1;
					nextRow = row-1;
				}
				else
				{
					nextColumn = column+1;
					nextRow = row;
				}
				
				ChangeColor(nextColumn, nextRow, color, alpha);
				break;

				// YELLOW tints (c−1, r or r+1), (c, r+1) and (c+1, r−1 or r), with the first value
				// for even columns.
				case Level069ColorState.YELLOW:
				color = Color.yellow;

				if(column % 2 == 0)
				{
					nextColumn = column-1;
					nextRow = row;
				}
				else
				{
					nextColumn = column-1;
					nextRow = row+1;
				}
				ChangeColor(nextColumn, nextRow, color, alpha);

				nextColumn = column;
				nextRow = row+1;
				
				ChangeColor(nextColumn, nextRow, color, alpha);

				if(column % 2 == 0)
				{
					nextColumn = column+1;
					nextRow = row-1;
				}
				else
				{
					nextColumn = column+1;
					nextRow = row;
				}
				
				ChangeColor(nextColumn, nextRow, color, alpha);
				break;

				case Level069ColorState.GREEN:
				color = Color.green;

				nextColumn = 0; nextRow = 0;

				// For example, GREEN at column 2, row 3 (even) tints (3,1), (1,2) and (3,2).
				if(column % 2 == 0)
				{
					nextColumn = column+1;
					nextRow = row-2;
				}
				else
				{
					nextColumn = column+1;
					nextRow = row-1;
				}
				ChangeColor(nextColumn, nextRow, color, alpha);

				if(column % 2 == 0)
				{
					nextColumn = column-1;
					nextRow = row-1;
				}
				else
				{
					nextColumn = column-1;
					nextRow = row;
				}
				
				ChangeColor(nextColumn, nextRow, color, alpha);

				if(column % 2 == 0)
				{
					nextColumn = column+1;
					nextRow = row-1;
				}
				else
				{
					nextColumn = column+1;
					nextRow = row;
				}
				
				ChangeColor(nextColumn, nextRow, color, alpha);
				break;
		}
	}

	void ChangeColor(int nextColumn, int nextRow, Color color, float alpha)
	{
		// Targets outside the grid or disabled are skipped, so pieces near the edge tint fewer
		// cells.
		if(nextColumn >= 0 && nextColumn < cellsController.cellsLength && nextRow >= 0 && nextRow < cellsController.cellsLength && !cellsController.cells[nextColumn, nextRow].isDisabled)
		{
			// A cell held by another color is left alone; alpha above 0 claims the cell, and alpha
			// 0 frees it to white.
			if(cellsController.cells[nextColumn, nextRow].State == state || cellsController.cells[nextColumn, nextRow].State == Level069ColorState.WHITE)
			{
				cellsController.cells[nextColumn, nextRow].ChangeColor(color, alpha);
				if(alpha > 0f)
				{
					cellsController.cells[nextColumn, nextRow].State = state;	
				}
				else
				{
					cellsController.cells[nextColumn, nextRow].State = Level069ColorState.WHITE;
				}
			}
		}
	}

	public Level069Cell GetParent()
	{
		return transform.parent.GetComponent<Level069Cell>();
	}
}
