/*
 * A draggable grid item with a kind from State; items of any kind other than GROUND set the
 * inherited isComplete flag at start. A drop snaps the item into an empty cell under it or tweens
 * it back to its own cell, and MoveItem steps it one cell during a tilt and calls Check once it
 * arrives.
 */
using UnityEngine;
using DG.Tweening;

public class Level050Item : FreeDrag {

	public enum State { GROUND, FIRE, WATER, IRON, FINISH }
	public State state;
	public Level050CellsController cellsController;
	public TutorialStar star;

	void Start () {
		if ( !state.Equals ( State.GROUND ) ) {
			isComplete = true;
		}

		onEndDrag.AddAction ( OnEndDrag );
		onDrag.AddAction ( OnDrag );

		if ( star != null ) {
			star.Show ();
		}
	}

	public int GetState () {
		// Enum order gives GROUND 0, FIRE 1, WATER 2, IRON 3, FINISH 4; the controller compares
		// these numbers.
		return ( int ) state;
	}

	#region FREEDRAG

	private void OnDrag () {
		// Each drag callback lowers z by another 0.02, pulling the item forward.
		transform.localPosition = new Vector3 ( transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.02f );
	}

	private void OnEndDrag () {
		Level050Cell cell = cellsController.GetCell ( transform );
		if ( cell != null ) {
			// An occupied cell, or no cell within 0.3 units, sends the item back to local zero
			// inside its current parent.
			if ( cell.transform.childCount == 0 ) {
				transform.parent = cell.transform;
				transform.localPosition = Vector3.zero;
			} else {
				transform.DOLocalMove ( Vector3.zero, 0.5f );
			}
		} else {
			transform.DOLocalMove ( Vector3.zero, 0.5f );
		}
	}

	public void MoveItem ( int col, int row ) {
		Level050Cell cell = transform.parent.GetComponent<Level050Cell> ();
		int targetColumn = cell.column + col;
		int targetRow = cell.row + row;

		// Targets outside rows and columns 0 to 5, or cells already holding an item, leave the
		// item in place; reparenting happens before the tween, so items moved later in the same
		// step already see this cell as taken.
		if ( targetColumn >= 0 && targetColumn < 6 && targetRow >= 0 && targetRow < 6 ) {
			Level050Cell futureCell = cellsController.GetCellId ( targetColumn, targetRow );
			if ( futureCell.transform.childCount == 0 ) {
				transform.parent = futureCell.transform;
				transform.DOLocalMove ( Vector3.zero, 0.3f ).OnComplete ( () => {
					cellsController.Check ();
				} );
			}
		}
	}

	#endregion
}
