/*
 * A Value subclass that, once onComplete fires, disables every button's collider, completes each
 * button's star and finishes the level.
 */
using UnityEngine;

public class Level044ButtonController : Value
{
    public Level044Button[] buttons;
    public LocationController controller;

    void Start ()
    {
        onComplete += () =>
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].GetComponent<Collider2D>().enabled = false;
                buttons[i].star.Complete();
            }
            controller.CompleteLevel();
        };
	}
}
