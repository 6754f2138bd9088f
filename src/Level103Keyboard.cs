using UnityEngine;

/// <summary>
/// Keypad for this room that also clears its tutorial star on the first press.
/// </summary>
public class Level103Keyboard : Keyboard
{
    public TutorialStar starKey;
    // Start is called before the first frame update
    void Start()
    {
        starKey.Show();
        onClick += () => {
            starKey.Complete();
        };
    }
}
