/*
 * Shows the door star on start and completes it on click.
 */
using UnityEngine;

public class Level066Keyboard : Keyboard
{
	public TutorialStar starDoor;

	void Start()
	{
		starDoor.Show();
		onClick+= () => starDoor.Complete();
	}
}
