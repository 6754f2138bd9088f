/*
 * Opens the door when the key entity is used on it. Starting a drag clears the key hint, and the
 * use clears the lock hint, plays the unlock sound, shakes the door and completes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level028Door : MonoBehaviour
{
    public LocationController controller;

    public Entity keyEntity;

    public TutorialStar starLock;
    public TutorialStar starKey;

    private void Start()
    {
        starLock.Show();

        keyEntity.onBeginDrag += () => {
            starKey.Complete();
        };

        keyEntity.onUse += () =>
        {
            starLock.Complete();

            AudioManager.Instance.PlaySound("Unlock");
            transform.DOShakeScale(0.2f, 0.1f, 10, 90, true);
            controller.CompleteLevel();
        };
    }
}
