/*
 * Drives a wheel puzzle: NextWheel moves the selection down from the last wheel with wrap-around
 * and slides the marker, and RotateWheel hands CheckRay to the selected wheel. CheckRay casts six
 * rays from the first wheel's position, sums the values hit by each and colours them green at 15
 * and red otherwise; once every value on every wheel is valid the stars finish and the level
 * completes.
 */
using UnityEngine;
using DG.Tweening;

public class Level056RotateButton : MonoBehaviour {

	public Level056Wheel [] wheels;
	public Transform select;
	public LocationController controller;
	public TutorialStar starRotateBtn;
	public TutorialStar starNextBtn;

	private int state;
	private bool isComplete;

	void Start () {
		starRotateBtn.Show ();
		starNextBtn.Show ();
		state = wheels.Length - 1;
	}

	public void NextWheel () {
		if ( !isComplete ) {
			AudioManager.Instance.PlaySound ( "Tap" );

			// Counts down with wrap-around, e.g. with 3 wheels the order is 2, 1, 0, 2.
			if ( state <= 0 ) {
				state = wheels.Length - 1;
			} else {
				state -= 1;
			}
			// Completing the running move first makes the marker jump to its last target before
			// the new tween starts.
			select.DOKill ( true );
			// Marker heights exist only for states 0 to 2.
			switch ( state ) {
				case 0:
					select.DOLocalMoveY ( 0.5f, 0.3f );
					break;
				case 1:
					select.DOLocalMoveY ( 0.97f, 0.3f );
					break;
				case 2:
					select.DOLocalMoveY ( 1.42f, 0.3f );
					break;
			}
		}
	}

	public void RotateWheel () {
		if ( !isComplete ) {
			AudioManager.Instance.PlaySound ( "Tap" );
			wheels [ state ].RotateWheel ( CheckRay );
		}
	}

	public void CheckRay () {
		// Directions point up, down and to the four diagonals, each summed separately before
		// CheckValues runs.
		PutRay ( Vector2.up );
		PutRay ( new Vector2 ( 0.45f, 0.25f ) );
		PutRay ( new Vector2 ( 0.45f, -0.25f ) );
		PutRay ( Vector2.down );
		PutRay ( new Vector2 ( -0.45f, -0.25f ) );
		PutRay ( new Vector2 ( -0.45f, 0.25f ) );
		CheckValues ();
	}

	private void PutRay ( Vector2 direction ) {
		Ray2D ray = new Ray2D ( wheels [ 0 ].transform.position, direction );
		RaycastHit2D [] hit = Physics2D.RaycastAll ( ray.origin, ray.direction );
		Transform [] hitTransforms = new Transform [ 3 ];

		// A ray hitting values 4, 5 and 6 sums to 15 and marks all three green.
		int value = 0;
		for ( int i = 0; i < hit.Length; i++ ) {
			if ( hit [ i ].collider != null ) {
				hitTransforms [ i ] = hit [ i ].transform;
				value += hitTransforms [ i ].GetComponent<Level056Value> ().value;
			}
		}

		if ( value == 15 ) {
			for ( int i = 0; i < hit.Length; i++ ) {
				hitTransforms [ i ].GetComponent<Level056Value> ().ChangeColor ( Color.green );
				hitTransforms [ i ].GetComponent<Level056Value> ().isValid = true;
			}
		} else {
			for ( int i = 0; i < hit.Length; i++ ) {
				hitTransforms [ i ].GetComponent<Level056Value> ().ChangeColor ( Color.red );
				hitTransforms [ i ].GetComponent<Level056Value> ().isValid = false;
			}
		}
	}

	/// <summary>
	/// Leaves at the first invalid value on any wheel; the door opens only when the outer loop
	/// reaches the last wheel with none found.
	/// </summary>
	public void CheckValues () {
		bool stop = false;
		for ( int i = 0; i < wheels.Length; i++ ) {
			for ( int j = 0; j < wheels [ i ].values.Length; j++ ) {
				if ( !wheels [ i ].values [ j ].IsValid () ) {
					stop = true;
					break;
				}
			}
			if ( stop ) {
				break;
			}
			if ( i == wheels.Length - 1 ) {
				starRotateBtn.Complete ();
				starNextBtn.Complete ();
				OpenDoor ();
			}
		}
	}

	private void OpenDoor () {
		isComplete = true;
		controller.CompleteLevel ();
		enabled = false;
	}
}
