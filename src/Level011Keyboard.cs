/*
 * Keyboard puzzle that completes its hint star before the base class handles a correct password.
 */
using UnityEngine;

public class Level011Keyboard : Keyboard
{
    public TutorialStar starKeyboard;

    void Start()
    {
        starKeyboard.Show();
    }

    public override void OnCorrectPassword()
    {
        starKeyboard.Complete();
        base.OnCorrectPassword();
    }
}
