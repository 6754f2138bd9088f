using UnityEngine;

public class Level081Keyboard : Keyboard 
{
    public TutorialStar star;
	// Use this for initialization
	void Start ()
    {
        star.Show();
        // The first tap on any key finishes the hint; later Complete calls repeat on each click.
        onClick += () => star.Complete();
	}
}
