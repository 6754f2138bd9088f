/*
 * Opens a stone door with a one-time click and finishes the level when the key entity is used. The
 * click completes the button star, hides the button and then slides the four door parts apart.
 * Start's onUse handler on the key completes the lock and key stars, shakes the door and calls the
 * LocationController.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level085Button : MonoBehaviour, IPointerClickHandler
{
    public Transform[] stoneDoorParts;
    public Entity keyEntity;
    public Transform locker;
    public Transform door;
    public LocationController controller;
    public TutorialStar starButton;
    public TutorialStar starLock;
    public TutorialStar starKey;

    private SpriteRenderer rend;

    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();

        keyEntity.onUse.AddAction(() =>
        {
            starLock.Complete();
            starKey.Complete();

            AudioManager.Instance.PlaySound("Unlock");
            door.DOShakeScale(0.2f, 0.1f, 10, 90, true);
            controller.CompleteLevel();
        });

        starKey.Show();
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        starButton.Complete();
        starLock.Show();
        GetComponent<Collider2D>().enabled = false;
        // The key's obj is set to the locker only after this click.
        keyEntity.obj = locker;
        AudioManager.Instance.PlaySound("Beep");
        rend.DOFade(0, 0.2f).OnComplete(() =>
        {
            // Parts 0 and 2 move to x -1.15 and parts 1 and 3 to x 1.22; parts 2 and 3 also rise
            // to y 1.2.
            stoneDoorParts[0].DOLocalMoveX(-1.15f, 0.5f).SetEase(Ease.InExpo);
            stoneDoorParts[1].DOLocalMoveX(1.22f, 0.5f).SetEase(Ease.InExpo);
            stoneDoorParts[2].DOLocalMove(new Vector3(-1.15f, 1.2f, -0.01f), 0.5f).SetEase(Ease.InExpo);
            stoneDoorParts[3].DOLocalMove(new Vector3(1.22f, 1.2f, -0.01f), 0.5f).SetEase(Ease.InExpo);
            AudioManager.Instance.PlaySound("OpeningShutters");
        });
    }
}
