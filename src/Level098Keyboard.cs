/*
 * Shows its tutorial star at start and calls Complete on it each time the keyboard raises onClick.
 */
using UnityEngine;

public class Level098Keyboard : Keyboard {

    public TutorialStar star;

    void Start () {
        star.Show ();
        onClick += () => {
            star.Complete ();
        };
    }
}
