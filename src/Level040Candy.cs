/*
 * Slides a candy across a 6-by-8 grid of Level040Cell children. MoveCandy walks cell by cell
 * through EMPTY cells and stops before a wall or the grid edge, then animates to the final cell.
 * Landing on a WHOLE cell sinks the candy, reveals the key and disables the arrows.
 */
using DG.Tweening;
using UnityEngine;

public class Level040Candy : MonoBehaviour {
	public float leftLimit, topLimit, rightLimit, bottomLimit;
	public Transform cellsWrapper;
	public int column, row;
	public Collider2D[] buttons;
	public SpriteRenderer key;
	public TutorialStar starKey;
	public bool isActive;
	
	private int maxColumns = 6;
	private int maxRows = 8;
	
	private bool isMove;
	
	private Level040Cell[] cells;
	
	private void Start() {
		// Cells are read in child order, which must be row-major with at least 48 children for
		// GetCellId to index them.
		int cellsCount = cellsWrapper.childCount;
		cells = new Level040Cell[cellsCount];
		for (int i = 0; i < cellsCount; i++) {
			cells[i] = cellsWrapper.GetChild(i).GetComponent<Level040Cell>();
		}
	}

	public void MoveCandy(int tCol, int tRow) {
		// isActive stays true until the slide tween finishes, and for good after the candy falls
		// into the hole, which blocks the arrows.
		isActive = true;
		int posColumn = column;
		int posRow = row;
		posColumn = posColumn + tCol;
		posRow = posRow + tRow;
		
		if (posColumn >= 0 && posColumn < maxColumns) {
			if (posRow >= 0 && posRow < maxRows) {
				if (cells[GetCellId(posColumn, posRow)].state == Level040Cell.State.EMPTY) {
					column = posColumn;
					row = posRow;
					posColumn = posColumn + tCol;
					posRow = posRow + tRow;
					
					// Each recursive call advances one cell, so the tween runs once, straight from
					// the start to the stopping cell.
					MoveCandy(tCol, tRow);
				} else if (cells[GetCellId(posColumn, posRow)].state == Level040Cell.State.WHOLE) {
					transform.DOMove(cells[GetCellId(posColumn, posRow)].transform.position, 0.5f).OnComplete(delegate {
						transform.DOScale(0f, 1f);
						transform.DORotate(new Vector3(0, 0, 360f), 1f, RotateMode.FastBeyond360);

						starKey.Show();
						key.DOFade(1f, 1f).OnComplete(delegate {
							key.GetComponent<Collider2D>().enabled = true;
						});
					});

					for (int i = 0; i < buttons.Length; i++) {
						buttons[i].enabled = false;
					}
				} else {
					transform.DOMove(cells[GetCellId(column, row)].transform.position, 0.5f).OnComplete(delegate {
						isActive = false;
					});
				}
			} else {
				transform.DOMove(cells[GetCellId(column, row)].transform.position, 0.5f).OnComplete(delegate {
					isActive = false;
				});
			}
		} else {
			transform.DOMove(cells[GetCellId(column, row)].transform.position, 0.5f).OnComplete(delegate {
				isActive = false;
			});
		}
	}

	/// <summary>
	/// Example: column 2, row 3 gives 3 × 6 + 2 = 20.
	/// </summary>
	private int GetCellId(int column, int row) {
		return row * maxColumns + column;
	}
}
