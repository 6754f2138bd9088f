/*
 * A Keyboard that shows a tutorial star until a key press and disables its own collider once the
 * password is correct.
 */
using UnityEngine;

public class Level052Keyboard : Keyboard {

	public TutorialStar star;

	void Start () {
		star.Show ();
		onClick += () => {
			star.Complete ();
		};
	}

	public override void OnCorrectPassword () {
		base.OnCorrectPassword ();
		GetComponent<Collider2D> ().enabled = false;
	}
}
