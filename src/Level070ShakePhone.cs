/*
 * On shake completion the object drops and squashes, then fades out to reveal the opened chest and
 * the fourth entity, whose collider is enabled once it has faded in.
 */
using UnityEngine;
using DG.Tweening;

public class Level070ShakePhone : ShakePhone
{
    public SpriteRenderer openedChest;
    public SpriteRenderer fourEntity;

    private SpriteRenderer rend;

    public override void Start()
    {
        base.Start();
        rend = GetComponent<SpriteRenderer>();

        onShakeComplete += OnShakeComplete;
    }

    void OnShakeComplete()
    {
        transform.DOLocalMoveY(-1.7f, 0.5f).SetEase(Ease.InOutExpo).OnComplete(() => 
        {
            rend.DOFade(0, 0.3f);
            openedChest.DOFade(1, 0.2f);
            fourEntity.DOFade(1, 0.2f).OnComplete(() =>
            {
                fourEntity.GetComponent<Collider2D>().enabled = true;
            });
        });

        // Runs alongside the 0.5 s drop: the squash starts at 0.2 s, plays the blow sound and
        // vibration at 0.4 s, and springs back by 0.7 s.
        transform.DOScaleY(0.7f, 0.2f).SetDelay(0.2f).OnComplete(() => 
        {
            PlaySound();
            transform.DOScaleY(1, 0.3f);
        });
    }

    private void PlaySound()
    {
        AudioManager.Instance.PlaySound("Blow");
        VibrateManager.Instance.Vibrate(0.2f, 100);
    }
}
