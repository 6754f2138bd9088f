/*
 * Watches the lamp buttons. When all of them report lit, it marks the puzzle complete, disables
 * every button collider, completes the level, lights its own sprite and shakes the door.
 */
using UnityEngine;
using DG.Tweening;

public class Level029Controller : MonoBehaviour
{
    public Level029Button[] buttons;
    public LocationController controller;

    public Transform door;

    private SpriteRenderer lightRenderer;

    public bool IsComplete { get; private set; }

    private void Start()
    {
        lightRenderer = GetComponent<SpriteRenderer>();
    }

    public void CheckLamps()
    {
        // The loop stops at the first unlit button, and the completion branch runs only when it
        // reaches the last index, so an empty array never completes.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (!buttons[i].IsActive())
                break;
            if (i == buttons.Length - 1)
            {
                IsComplete = true;
                OpenDoor();
                lightRenderer.DOFade(1f, 0.5f);
                AudioManager.Instance.PlaySound("Unlock");
                door.DOShakeScale(0.2f, 0.1f, 10, 90, true);
            }
        }
    }

    private void OpenDoor()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Collider2D>().enabled = false;
        }
        controller.CompleteLevel();
    }
}
