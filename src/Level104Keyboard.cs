/*
 * Shows the key star and completes it whenever the keyboard raises onClick.
 */
using UnityEngine;

public class Level104Keyboard : Keyboard
{
    public TutorialStar starKey;
    void Start()
    {
        starKey.Show();
        onClick += () => {
            starKey.Complete();
        };
    }
}
