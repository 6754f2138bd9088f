/*
 * Opens the level 10 door with the key. It shows both hints, and the first key drag completes the
 * key hint. Using the key shakes the door, plays the unlock sound and completes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level010Door : MonoBehaviour
{
    public Entity keyEntity;
    public LocationController controller;
    public SpriteRenderer openDoor;
    public TutorialStar starDoor;
    public TutorialStar starKey;

    void Start()
    {
        starDoor.Show();
        starKey.Show();

        keyEntity.onBeginDrag += () => starKey.Complete();

        keyEntity.onUse += () =>
            {
                transform.DOShakeScale(0.3f, 0.1f, 10, 90, true);
                starDoor.Complete();
                AudioManager.Instance.PlaySound("Unlock");
                // The open-door sprite fades in after a 1 s delay, but CompleteLevel on the next
                // line runs at once without waiting for it.
                openDoor.DOFade(1f, 0.8f).SetDelay(1f);
                controller.CompleteLevel();
            };
    }
}
