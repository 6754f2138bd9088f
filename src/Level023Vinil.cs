/*
 * Plays the record when the vinyl entity is used. The record sprite appears and shakes, the player
 * rotates back to zero, the character's eyes close and snoring Zzz appear. Only after all that is
 * the shake-phone step activated.
 */
using UnityEngine;
using DG.Tweening;

public class Level023Vinil : MonoBehaviour
{
    #region PUBLIC_VARS

    public Entity vinilEntity;
    public SpriteRenderer vinilOn;
    public SpriteRenderer openedEyes;
    public SpriteRenderer closedEyes;
    public SpriteRenderer sleepZzz;
    public Transform player;
    public Level023ShakePhone shakeController;
    public TutorialStar starVinil;
    public TutorialStar starVinilEmpty;

    #endregion PUBLIC_VARS

    #region UNITY_CALLS

    void Start()
    {
        starVinil.Show();
        starVinilEmpty.Show();
        vinilEntity.onUse.AddAction(OnUse);
        vinilEntity.onBeginDrag.AddAction(() => { starVinil.Complete(); });
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    private void OnUse()
    {
        starVinilEmpty.Complete();
        AudioManager.Instance.PlaySound("AxeHit");
        vinilOn.DOFade(1, 0.5f).OnStart(() =>
        {
            // SetLoops(5) repeats the 2 s shake five times, about 10 s in all.
            vinilOn.transform.DOShakeScale(2f, 0.1f, 10, 90, true).SetLoops(5);
            player.transform.DORotate(Vector3.zero, 0.5f).SetDelay(0.5f);
        });

        // The eyes start closing 1 s after use and take 0.6 s. The Zzz fade starts 1 s after that,
        // and Activate runs when the Zzz's 1 s shake ends, so the shake step is armed only once
        // the character is asleep.
        openedEyes.DOFade(0, 0.6f).OnStart(() => closedEyes.DOFade(1, 0.7f)).SetDelay(1f).OnComplete(() =>
        {
            sleepZzz.DOFade(1, 0.5f).OnStart(() =>
            {
                AudioManager.Instance.PlaySound("Snore");
                sleepZzz.transform.DOShakeScale(1f, 0.2f, 10, 90, true).OnComplete(() =>
                {
                    shakeController.Activate();
                });
            }).SetDelay(1);
        });
    }

    #endregion MY_METHODS
}
