/*
 * Finishes level 8 when the key is used on the door, which shakes the door, completes the door
 * hint, plays the unlock sound and completes the level. The key hint itself is shown by
 * Level008Lever.
 */
using UnityEngine;
using DG.Tweening;

public class Level008Door : MonoBehaviour
{
    public LocationController controller;
    public Entity keyEntity;
    public TutorialStar starKey;
    public TutorialStar starDoor;

    public Transform door;

    void Start()
    {
        starDoor.Show();

        keyEntity.onBeginDrag += () => starKey.Complete();

        keyEntity.onUse += () =>
            {
                door.transform.DOShakeScale(0.2f, 0.1f, 10, 90, true);
                starDoor.Complete();

                AudioManager.Instance.PlaySound("Unlock");
                controller.CompleteLevel();
            };
    }
}
