/*
 * Runs the big head and key of level 7. It shows the key, lock and sun hints at start.
 * Level007Trigger calls OpenBigHead once all small heads are open. That call reveals the key and
 * enables its collider. Using the key shakes the door and completes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level007Lock : MonoBehaviour
{
    public SpriteRenderer closeHead;
    public SpriteRenderer openHead;
    public Entity keyEntity;
    public LocationController controller;
    public TutorialStar starLock;
    public TutorialStar starKey;
    public TutorialStar starSun;

    public Transform door;

    void Start()
    {
        starKey.Show();
        starLock.Show();
        starSun.Show();

        keyEntity.onBeginDrag += () => starKey.Complete();

        keyEntity.onUse += () =>
            {
                door.transform.DOShakeScale(0.2f, 0.1f, 10, 90, true);
                AudioManager.Instance.PlaySound("Unlock");
                starLock.Complete();
                controller.CompleteLevel();
                // Disabling this component stops its Unity callbacks; it does not remove the
                // handlers added above.
                enabled = false;
            };
    }

    public void OpenBigHead()
    {
        starSun.Complete();

        closeHead.DOFade(0f, 0.3f);
        openHead.DOFade(1f, 0.2f);

        // The key's collider is turned on only after its fade-in completes.
        keyEntity.GetComponent<SpriteRenderer>().DOFade(1f, 0.2f).OnComplete(() =>
        {
            keyEntity.GetComponent<Collider2D>().enabled = true;
        });
    }
}
