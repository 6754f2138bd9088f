/*
 * Shows the tutorial star, then completes it whenever onClick fires.
 */
using UnityEngine;

public class Level078Keyboard : Keyboard {

	public TutorialStar star;
	void Start()
	{
		star.Show ();
		onClick += delegate {
			star.Complete();
		};
	}
}
