/*
 * Builds the 7 by 7 cell grid from its children and completes the level once every fairy has
 * joined its pair.
 */
using UnityEngine;
using DG.Tweening;

public class Level077Field : MonoBehaviour {

	public Level077Cell[,] cells;
	public LocationController controller;
	public SpriteRenderer fieldRend;

    public Level077Cell currentCell
    {
        get;
        set;
    }

    public int fieldLength {
		get;
		private set;
	}

	void Start()
	{
		fieldLength = 7;
		cells = new Level077Cell[fieldLength, fieldLength];
		for (int i = 0; i < fieldLength; i++) {
			for (int j = 0; j < fieldLength; j++) {
				// Children must be in row-major order: row 2, column 3 maps to child 2 * 7 + 3 =
				// 17.
				cells[i, j] = transform.GetChild(ConvertMatrixToLine(i, j)).GetComponent<Level077Cell>();
				cells [i, j].row = i;
				cells [i, j].column = j;
				if (cells [i, j].transform.childCount > 1) {
					Level077Fairy fairy = cells [i, j].fairy;
					fairy.field = this;
				}
			}
		}
	}

	public void CheckFairy()
	{
		for (int i = 0; i < fieldLength; i++) {
			bool isOtherCellsFairy = false;
			for (int j = 0; j < fieldLength; j++)
			{
				// Any unfinished fairy stops the scan. Reaching the last cell, (6, 6), without
				// finding one schedules Complete for one second later.
				if (cells [i, j].cellType == Level077CellType.FAIRY && !cells [i, j].fairy.isComplete) {
					isOtherCellsFairy = true;
					break;
				} else if (i == 6 && j == 6) {
					Invoke ("Complete", 1f);
				}
			}
			if (isOtherCellsFairy) { 
				break;
			}
		}
	}

	int ConvertMatrixToLine(int row, int column)
	{
		return row * fieldLength + column;
	}

	/// <summary>
	/// Fades every line, every fairy and the field sprite, then completes the level.
	/// </summary>
	void Complete(){
		for (int i = 0; i < fieldLength; i++) {
			for (int j = 0; j < fieldLength; j++) {
				cells [i, j].Hide ();
			}
		}
		fieldRend.DOFade (0, 0.5f);
		controller.CompleteLevel ();
	}
}
