/*
 * After each rotation checks whether every part is back at state 0; if so it marks the puzzle
 * complete, deactivates the parts, fades the door and completes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level054Controller : MonoBehaviour {

	public Level054Part [] parts;
	public SpriteRenderer door;
	public bool IsComplete { get; private set; }
	public LocationController controller;

	public void CheckParts () {
		// Stops at the first part out of place; an empty array never completes.
		for ( int i = 0; i < parts.Length; i++ ) {
			if ( !parts [ i ].IsValidState () ) {
				break;
			}
			if ( i == parts.Length - 1 ) {
				IsComplete = true;
				OpenDoor ();
			}
		}
	}

	private void OpenDoor () {
		for ( int i = 0; i < parts.Length; i++ ) {
			parts [ i ].Deactivate ();
		}
		door.DOFade ( 0f, 1f );
		controller.CompleteLevel ();
	}
}
