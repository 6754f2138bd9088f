/*
 * Runs a 6 by 6 tilt puzzle: cells come from this object's children and get row and column
 * indices, device tilt picks a direction, and once per second every item is asked to step one cell
 * that way. Items call Check after each move; a fire item close to a water item resets the field,
 * and both water items on finish cells complete the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level050CellsController : MonoBehaviour {

	public Level050Item[] items;
	public bool isComplete { get; private set; }
	public LocationController controller;
	public Transform arrow;

	private Level050Cell[] cells;
	private float angle;
	private float timer;
	private int maxColumns = 6;
	private Level050Item water;
	private Level050Item water1;

	void Start () {
		// The grid loop below indexes the first 36 children as row * 6 + column, so row 2, column
		// 3 is child 15.
		cells = new Level050Cell [ transform.childCount ];

		for ( int i = 0; i < cells.Length; i++ ) {
			Level050Cell cell = transform.GetChild ( i ).GetComponent<Level050Cell> ();
			if ( cell.tag.Equals ( "Cell" ) ) {
				cells [ i ] = cell;
			}
		}

		for ( int row = 0; row < 6; row++ ) {
			for ( int col = 0; col < 6; col++ ) {
				int id = row * maxColumns + col;

				cells [ id ].column = col;
				cells [ id ].row = row;
			}
		}
		water = items [ 0 ];
		water1 = items [ 1 ];
	}

	public Level050Cell GetCell ( Transform activeItem ) {

		for ( int i = 0; i < cells.Length; i++ ) {
			if ( Vector2.Distance ( activeItem.position, cells [ i ].transform.position ) < 0.3f ) {
				return cells [ i ];
			}
		}
		return null;
	}

	public Level050Cell GetCellId ( int column, int row ) {
		return cells [ row * maxColumns + column ];
	}

	void Update () {
		if ( !isComplete ) {
			// Scaling both axes by pi leaves the angle unchanged; adding 180 after conversion
			// moves it into 0 to 360, e.g. tilt x -1, y 0 gives -90 + 180 = 90, which MoveItems
			// reads as one column left.
			angle = Mathf.Atan2 ( Input.acceleration.x * Mathf.PI, Input.acceleration.y * Mathf.PI );
			angle = angle * Mathf.Rad2Deg + 180f;
			arrow.DORotate ( new Vector3 ( 0f, 0f, 180f + -angle ), 1f );

			// The timer paces moves to one step per second; Check can set it to 2 to hold the next
			// step back after a reset.
			if ( timer <= 0f ) {
				timer = 1f;
				MoveItems ();
			}
			timer -= Time.deltaTime;
		}
	}

	private void MoveItems () {
		for ( int i = 0; i < items.Length; i++ ) {
			// Quadrants around 90, 180 and 270 degrees map to column -1, row -1 and column +1;
			// anything else, near 0 or 360, moves row +1.
			if ( angle >= 45f && angle < 135f ) {
				items [ i ].MoveItem ( -1, 0 );
			} else if ( angle >= 135f && angle < 225f ) {
				items [ i ].MoveItem ( 0, -1 );
			} else if ( angle >= 225f && angle < 315f ) {
				items [ i ].MoveItem ( 1, 0 );
			} else {
				items [ i ].MoveItem ( 0, 1 );
			}
		}
	}

	private void ResetField () {
		AudioManager.Instance.PlaySound ( "Steam" );
		for ( int i = 0; i < cells.Length; i++ ) {
			cells [ i ].Reset ();
		}
	}

	public void Check () {
		bool stop = false;

		// Compares pairs among the first six items; the first fire and water pair found within 0.6
		// units resets the field once and ends the scan.
		for ( int i = 0; i < 6; i++ ) {
			for ( int j = 0; j < 6; j++ ) {
				if ( items [ i ] != items [ j ] ) {
					if ( items [ i ].GetState () == 1 && items [ j ].GetState () == 2 || items [ i ].GetState () == 2 && items [ j ].GetState () == 1 ) {
						if ( Vector2.Distance ( items [ i ].transform.position, items [ j ].transform.position ) < 0.6f ) {
							ResetField ();
							timer = 2f;
							stop = true;
							break;
						}
					}
				}
			}
			if ( stop ) {
				break;
			}
		}

		// Items sit inside cells, so their parents' finishCell flags tell whether both water items
		// have arrived; isComplete keeps this block from running twice.
		if ( water.transform.parent.GetComponent<Level050Cell> ().finishCell && water1.transform.parent.GetComponent<Level050Cell> ().finishCell && !isComplete ) {
			isComplete = true;
			arrow.DORotate ( Vector3.zero, 1f );
			for ( int i = 0; i < cells.Length; i++ ) {
				Level050Item item = cells [ i ].GetItem ();
				Collider2D coll = null;
				if ( item != null ) {
					coll = item.GetComponent<Collider2D> ();
				}
				if ( coll != null ) {
					if ( item.star != null ) {
						item.star.Complete ();
					}
					coll.enabled = false;
				}
			}
			controller.CompleteLevel ();
		}
	}
}
