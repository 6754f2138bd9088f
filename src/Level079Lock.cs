/*
 * Unlocks the exit when the pillar key is used on it. It marks the time controller complete and
 * shakes, then pops the lock, drops and fades it, and calls CompleteLevel. Dragging the pillar key
 * completes its hint star.
 */
using DG.Tweening;
using UnityEngine;

public class Level079Lock : MonoBehaviour 
{
    public Entity keyOnPillarEntity;
    public Transform door;
    public Level079TimeController timeController;
    public LocationController controller;
    public TutorialStar starLock;
    public TutorialStar starKeyOnPillar;

    private SpriteRenderer rend;

    private void Start()
    {
        starLock.Show();
        rend = GetComponent<SpriteRenderer>();

        keyOnPillarEntity.onBeginDrag.AddAction(() => starKeyOnPillar.Complete());

        keyOnPillarEntity.onUse.AddAction(() =>
        {
            // Runs first, so the slide buttons are flagged complete before the animation starts.
            timeController.Complete();
            AudioManager.Instance.PlaySound("Unlock");
            // The shake starts after 0.1 s and lasts 0.2 s. The nested callbacks make the rest run
            // strictly after it.
            transform.DOShakeRotation(.2f, new Vector3(0,0,15),10,90f).SetDelay(.1f).OnComplete(() =>
            {
                transform.DOScale(1.2f, .1f).OnComplete(() =>
                {
                    // Falls 1 unit below its position at that moment while it narrows and fades
                    // out.
                    transform.DOLocalMoveY(transform.localPosition.y - 1f, .3f);
                    transform.DOScaleX(.5f, .1f);
                    rend.DOFade(0f, .1f).SetDelay(.1f);
                    controller.CompleteLevel();
                    enabled = false;
                });
                
            });
        });
    }
}
