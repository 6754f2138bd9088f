/*
 * Groups the buttons of one row and reports which one is pressed.
 */
using UnityEngine;

public class Level082Line : MonoBehaviour 
{
    public Level082Button[] buttons;

    public Level082Controller levelController;

    /// <summary>
    /// Returns the first pressed button in array order, or null when none is pressed.
    /// </summary>
    public Level082Button GetButton()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].IsPressed)
            {
                return buttons[i];
            }
        }

        return null;
    }

    /// <summary>
    /// True only when GetButton finds a pressed button.
    /// </summary>
    public bool IsPressed()
    {
        var button = GetButton();
        if(button != null)
        {
            if (button.IsPressed)
           {
                return true;
           }
 
        }

        return false;
    }
}
