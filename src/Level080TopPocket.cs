/*
 * A pocket cut open by an upward swipe, but only while the lever is up. It slides the patch to
 * local y 0.8, turns on the key's collider once that move ends, and reports to the lever.
 */
using DG.Tweening;
using UnityEngine;

public class Level080TopPocket : Slide
{
    public Transform patch;
    public Collider2D key;
    public Level080Lever leverController;
    public TutorialStar star;

    public bool IsOpened { get; private set; }

    void Start ()
    {
        onTopSlide.AddAction(OnTopSlide);
        star.Show();
    }

    void OnTopSlide()
    {
        if (!leverController.isDown)
        {
            AudioManager.Instance.PlaySound("Saw");
            // One-shot: the collider is off after the first swipe that succeeds.
            GetComponent<Collider2D>().enabled = false;
            patch.DOLocalMoveY(.8f, .4f).OnComplete(() =>
            {
               key.enabled = true;
            });

            // Set right away, before the patch move ends, so CheckPockets can succeed while the
            // key is still disabled.
            IsOpened = true;
            leverController.CheckPockets();
        }
    }
}
