/*
 * Lever built on Drag: on drag completion it slides the door cover down over one second, and only
 * after that enables twoEntity's collider, so it cannot be hit while the cover moves.
 */
using UnityEngine;
using DG.Tweening;

public class Level070Lever : Drag
{
    public Transform doorCover;
    public Collider2D twoEntity;
    public TutorialStar starLever;

    public override void Start()
    {
        base.Start();
        onComplete.AddAction(OnComplete);
        starLever.Show();
    }

    void OnComplete()
    {
        starLever.Complete();
        AudioManager.Instance.PlaySound("Spell");

        doorCover.DOLocalMoveY(-1.3f, 1).OnComplete(() =>
        {
            twoEntity.enabled = true;
        });
    }
}
