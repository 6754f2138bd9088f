/*
 * Listens for the inherited completion event, then disables every button's collider, finishes
 * their stars and completes the level.
 */
using UnityEngine;

public class Level055ButtonController : Value {

	public Level055Button [] buttons;
	public LocationController controller;

	void Start () {
		onComplete.AddAction ( OnComplete );
	}

	private void OnComplete () {
		for ( int i = 0; i < buttons.Length; i++ ) {
			buttons [ i ].GetComponent<Collider2D> ().enabled = false;
			buttons [ i ].star.Complete ();
		}
		controller.CompleteLevel ();
	}
}
