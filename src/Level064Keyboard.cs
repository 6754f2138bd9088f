/*
 * Shows the tutorial star on start and completes it on click.
 */
using UnityEngine;

public class Level064Keyboard : Keyboard
{
	public TutorialStar star;

	void Start()
	{
		star.Show();
		onClick+= () => star.Complete();
	}
}
