/*
 * A pocket that a left swipe opens, but only while the lever is down. Opening fades in its key and
 * makes it usable after the fade. It then marks the pocket opened and asks the lever to check both
 * pockets.
 */
using DG.Tweening;
using UnityEngine;

public class Level080DownPocket : Slide 
{
    public SpriteRenderer closedPocket;
    public SpriteRenderer openedPocket;
    public SpriteRenderer key;
    public Level080Lever leverController;
    public TutorialStar star;

    public bool IsOpened { get; private set; }

    void Start ()
    {
        onLeftSlide.AddAction(OnLeftSlide);
        star.Show();
    }

    void OnLeftSlide()
    {
        if(leverController.isDown)
        {
            // Turns off further swipes on this pocket.
            GetComponent<Collider2D>().enabled = false;
            closedPocket.DOFade(0f, .5f);
            openedPocket.DOFade(1f,.4f);
            key.DOFade(1f,.4f).OnComplete(()=>
            {
                key.GetComponent<Collider2D>().enabled = true;
            });

            // Set before CheckPockets is called, so the lever sees this pocket as opened.
            IsOpened = true;
            leverController.CheckPockets();
        }
    }
}
