/*
 * Drives the final lock. It shows the lock hint at start, and the first drag of the key completes
 * the key hint. Using the key plays the unlock sound and shakes the lock. When the shake ends, the
 * lock slides down and fades, and the level completes.
 */
using UnityEngine;
using DG.Tweening;

public class Level005Lock : MonoBehaviour
{
    public Entity keyEntity;
    public LocationController controller;
    public TutorialStar starLock;
    public TutorialStar starKey;

    void Start()
    {
        starLock.Show();

        keyEntity.onUse += () =>
            {
                AudioManager.Instance.PlaySound("Unlock");

                transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).OnComplete(() =>
                {
                    // OnStart fires after the 0.4 s delay, so the fade and CompleteLevel run about
                    // 0.4 s after the shake finishes.
                    transform.DOLocalMoveY(transform.localPosition.y - 0.4f, 0.5f).SetDelay(0.4f).OnStart(() =>
                    {
                        GetComponent<SpriteRenderer>().DOFade(0f, 0.45f);
                        controller.CompleteLevel();
                    });
                    starLock.Complete();
                });
            };

        keyEntity.onBeginDrag += () => starKey.Complete();
    }
}
