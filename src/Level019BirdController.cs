/*
 * Reacts when the inherited Value logic raises onComplete. It turns off every bird collider so no
 * more values arrive, then shakes the lock, drops it, fades the bird on the door and finishes the
 * level.
 */
using UnityEngine;
using DG.Tweening;

public class Level019BirdController : Value
{
    #region PUBLIC_VARS

    public LocationController controller;
    public SpriteRenderer locker;
    public Collider2D[] birds;
    public SpriteRenderer birdOnDoor;

    #endregion PUBLIC_VARS

    #region UNITY_CALLS

    void Start()
    {
        onComplete.AddAction(OnComplete);
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    private void OnComplete()
    {
        for (int i = 0; i < birds.Length; i++)
        {
            birds[i].enabled = false;
        }

        // The drop and the lock fade both start after the shake. The 0.5 s delay plus the 0.5 s
        // fade end together with the 1 s fall. CompleteLevel runs only when the fall ends.
        locker.transform.DOShakeScale(0.3f, 0.1f, 10, 90, true).OnStart(() =>
        {
            AudioManager.Instance.PlaySound("Unlock");
        })
            .OnComplete(() =>
            {
                locker.transform.DOLocalMoveY(-1, 1).SetEase(Ease.InExpo).OnComplete(() =>
                {
                    birdOnDoor.DOFade(0, 0.8f);
                    controller.CompleteLevel();
                });
                locker.DOFade(0, 0.5f).SetDelay(0.5f);
            });
    }

    #endregion MY_METHODS
}
