/*
 * Checks the pressed buttons against a digit string: for each index i, the type of line i's
 * pressed button, cast to int, must equal digit i of validValue. OnComplete runs only when every
 * digit matches. It fades and turns off all buttons, completes their stars and completes the
 * level.
 */
using DG.Tweening;
using UnityEngine;

public class Level082Controller : MonoBehaviour 
{
    public Level082Line[] lines;
    public LocationController controller;
    public string validValue;

    public bool IsComplete { get; private set; }

    public void CheckLines()
    {

        for (int i = 0; i < validValue.Length; i++)
        {
           var button = lines[i].GetButton();
            if (button != null)
            {
                if ((int)button.typeOfButton != int.Parse(validValue.Substring(i, 1)))
                {
                    break;
                }
            }
            else
            {
                break;
            }  

            // Reached only when no earlier index broke out of the loop.
            if (i == validValue.Length - 1)
            {
                OnComplete();
            }
        }
    }

    void OnComplete()
    {
        IsComplete = true;
        for (int i = 0; i < lines.Length; i++)
        {
            for (int j = 0; j < lines[i].buttons.Length; j++)
            {
                lines[i].buttons[j].GetComponent<SpriteRenderer>().DOFade(0f, 2f);
                lines[i].buttons[j].GetComponent<Collider2D>().enabled = false;
                lines[i].buttons[j].star.Complete();
            }
        }
        controller.CompleteLevel();
    }
}
