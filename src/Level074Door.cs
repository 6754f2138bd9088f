/*
 * Using the key entity completes both stars, shakes the locker, then drops and fades it; the level
 * completes when the fade ends, 0.5 s after the shake.
 */
using UnityEngine;
using DG.Tweening;

public class Level074Door : MonoBehaviour
{
    public LocationController controller;
    public TutorialStar starLock;
    public TutorialStar starKey;
    public Entity keyEntity;
    public SpriteRenderer locker;

    private void Start()
    {
        // Only the lock star is shown here; starKey is completed in this class but never shown.
        starLock.Show();
        keyEntity.onUse.AddAction(() => 
        {
            starKey.Complete();
            starLock.Complete();
            AudioManager.Instance.PlaySound("Unlock");
            locker.transform.DOShakeScale(0.2f, 0.2f, 10, 90, true).OnComplete(() => 
            {
                locker.transform.DOLocalMoveY(-1.55f, 0.5f).SetEase(Ease.InExpo);
                locker.DOFade(0, 0.3f).SetDelay(0.2f).OnComplete(() => 
                {
                    controller.CompleteLevel();
                });
            });
        });
    }
}
