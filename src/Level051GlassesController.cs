/*
 * Completes the level when every glass piece shows its valid colour, then fades the pieces and the
 * door sprites out.
 */
using UnityEngine;
using DG.Tweening;

public class Level051GlassesController : MonoBehaviour {

	public Level051GlassPart [] parts;
	public SpriteRenderer [] doorElements;
	public bool isComplete { get; private set; }
	public LocationController controller;

	public void CheckParts () {
		// Stops at the first wrong piece, so reaching the last index means all match; an empty
		// array never completes.
		for ( int i = 0; i < parts.Length; i++ ) {
			if ( !parts [ i ].IsValid () ) {
				break;
			}
			if ( i == parts.Length - 1 ) {
				isComplete = true;
				AudioManager.Instance.PlaySound ( "Unlock" );
				transform.DOShakeScale ( 0.2f, 0.1f, 10, 90f, true );
				// OpenDoor runs 0.7 seconds later, after the shake; isComplete is set at once so
				// pieces ignore clicks in between.
				Invoke ( "OpenDoor", 0.7f );
			}
		}
	}

	private void OpenDoor () {
		controller.CompleteLevel ();
		for ( int i = 0; i < parts.Length; i++ ) {
			parts [ i ].Complete ();
		}
		for ( int i = 0; i < doorElements.Length; i++ ) {
			doorElements [ i ].DOFade ( 0f, 1f );
		}
	}
}
