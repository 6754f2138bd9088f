/*
 * A lamp that cycles through four colours with a 0.5 s tween, starting from its configured colour.
 */
using UnityEngine;
using DG.Tweening;

public class Level045Light : MonoBehaviour
{
    public enum LampColor
    {
        RED,
        GREEN,
        BLUE,
        YELLOW
    }

    public LampColor color;
    int lampColor;
    /// <summary>
    /// Highest colour index, not a count: indexes 0–3 are used and 3 wraps to 0.
    /// </summary>
    const int maxColors = 3;
    SpriteRenderer rend;

	void Start ()
    {
        rend = GetComponent<SpriteRenderer>();
        lampColor = (int)color;
    }

    /// <summary>
    /// Advances before tweening. Example: GREEN (1) moves to 2 and tweens to the blue Color32,
    /// while YELLOW (3) wraps to red.
    /// </summary>
    public void ChangeColor()
    {
        if (lampColor >= maxColors)
            lampColor = 0;
        else
            lampColor++;

        switch (lampColor)
        {
            case 0:
                rend.DOColor(Color.red, 0.5f);
                break;
            case 1:
                rend.DOColor(Color.green, 0.5f);
                break;
            case 2:
                rend.DOColor(new Color32(50, 150, 255, 255), 0.5f);
                break;
            case 3:
                rend.DOColor(Color.yellow, 0.5f);
                break;
        }
    }
}
