/*
 * Checks one tree section's toys against required counts of red, green and yellow, and disables
 * their clicks when the tree is solved.
 */
using DG.Tweening;
using UnityEngine;

public class Level125Part : MonoBehaviour
{
    public Level125Toy[] toys;

    public int redToys;

    public int greenToys;

    public int yellowToys;

    public bool IsValidToysColor()
    {
        int red = 0, green = 0, yellow = 0;
        for (int i = 0; i < toys.Length; i++)
        {
            // Any other color value adds to no count.
            switch (toys[i].color)
            {
                case Level125ToyColor.RED:
                    red++;
                    break;
                case Level125ToyColor.GREEN:
                    green++;
                    break;
                case Level125ToyColor.YELLOW:
                    yellow++;
                    break;
            }
        }
        // All three counts must match exactly. For example, targets of 2 red, 1 green and 0 yellow
        // fail if a third toy is red.
        if (red.Equals(redToys) && green.Equals(greenToys) && yellow.Equals(yellowToys))
        {
            return true;
        }

        return false;
    }

    public void Complete()
    {
        for(int i = 0; i < toys.Length; i++)
        {
            toys[i].Complete();
        }
    }
}
