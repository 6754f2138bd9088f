/*
 * Chest puzzle in two steps: tapping the chest on the ground swaps it for the open box view and
 * sets the locker as the key's target; using the key then unlocks the box, lifts its cover and
 * enables the egg box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level072Chest : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer box;
    public SpriteRenderer boxCover;
    public SpriteRenderer boxEgg;
    public Entity keyEntity;
    public Transform locker;
    public TutorialStar starKey;
    public TutorialStar starChest;
    public TutorialStar starLock;
    public TutorialStar starBoxEgg;

    private Collider2D collider;
    private SpriteRenderer rend;

    private void Start()
    {
        collider = GetComponent<Collider2D>();
        rend = GetComponent<SpriteRenderer>();

        keyEntity.onUse.AddAction(() => 
        {
            AudioManager.Instance.PlaySound("Unlock");
            box.transform.DOShakeScale(0.2f, 0.2f, 10, 90, true).OnComplete(() => 
            {
                // The cover starts moving 0.2 s after the shake ends and rotates to 60 degrees
                // while it moves; the egg box's collider is enabled only when the rotation ends.
                boxCover.transform.DOLocalMove(new Vector3(-0.6f, 0.25f, -0.02f), 0.3f).SetDelay(0.2f).OnStart(() => 
                {
                    boxCover.transform.DORotate(new Vector3(0,0,60), 0.3f).OnComplete(() => 
                    {
                        boxEgg.GetComponent<Collider2D>().enabled = true;
                    });
                });
            });
            starKey.Complete();
            starLock.Complete();
            starBoxEgg.Show();
        });

        starKey.Show();
        starChest.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starChest.Complete();

        AudioManager.Instance.PlaySound("HitWood");
        // Disabled so the chest cannot be tapped again.
        collider.enabled = false;
        rend.DOFade(0, 0.5f);
        transform.DOMove(box.transform.position, 0.3f);
        box.DOFade(1, 0.5f);
        boxCover.DOFade(1, 0.5f);
        boxEgg.DOFade(1, 0.5f).OnComplete(() =>
        {
            // The locker becomes the key's target only after the box has faded in, 0.5 s after the
            // tap.
            keyEntity.obj = locker;
            starLock.Show();
        });
    }
}
