/*
 * Opens the door after every Level070Part has disabled itself on arrival; OpenDoor plays the
 * unlock feedback, fades the hidden sprites and completes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level070DoorController : MonoBehaviour
{
    public LocationController controller;
    public Level070Part[] parts;
    public SpriteRenderer[] hiddenElements;
    public Transform door;

    public void CheckParts()
    {
        // Breaks on the first enabled part; only reaching the last index opens the door, so an
        // empty array never opens it.
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].enabled)
                break;
            else if (i == parts.Length - 1)
                OpenDoor();
        }
    }

    void OpenDoor()
    {
        AudioManager.Instance.PlaySound("Unlock");

        door.DOShakeScale(0.2f, 0.2f, 10, 90, true);
        for (int i = 0; i < hiddenElements.Length; i++)
        {
            hiddenElements[i].DOFade(0, 0.8f).SetDelay(0.8f);
        }
        controller.CompleteLevel();
    }
}
