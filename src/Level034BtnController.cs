/*
 * Marks the puzzle complete once every cheese button is pressed at the same time. It then disables
 * and shakes all the buttons and completes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level034BtnController : MonoBehaviour
{
    public Level034CheeseBtn[] buttons;
    public LocationController controller;

    public bool IsComplete { get; private set; }

    public void CheckButtons()
    {
        // The loop stops at the first unpressed button, and completion runs only on reaching the
        // last index.
        for(int i = 0; i < buttons.Length; i++)
        {
            if (!buttons[i].IsActive)
                break;
            if (i == buttons.Length - 1)
            {
                IsComplete = true;
                OpenDoor();
            }
        }
    }

    private void OpenDoor()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Collider2D>().enabled = false;
            buttons[i].transform.DOShakeScale(0.2f, 0.1f, 10, 90, true);
        }
        controller.CompleteLevel();
    }
}
