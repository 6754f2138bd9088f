/*
 * Using the bucket entity spills a puddle and swaps this standing sprite for the fallen one, with
 * a bump, sound and vibration. Then it shows a speech balloon and arms the Level025TillPhone step.
 */
using UnityEngine;
using DG.Tweening;

public class Level025Gardian : MonoBehaviour
{
    #region PUBLIC_VARS

    public Entity bucketEntity;
    public SpriteRenderer puddle;
    public SpriteRenderer ballonText;
    public SpriteRenderer fallenGardian;
    public TutorialStar starBucket;
    public TutorialStar starFoot;

    #endregion PUBLIC_VARS
    
    #region UNITY_CALLS

    void Start()
    {
        bucketEntity.onUse.AddAction(OnUse);
        bucketEntity.onBeginDrag.AddAction(() => { starBucket.Complete(); });
        bucketEntity.minDistance = 1;

        starBucket.Show();
        starFoot.Show();
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    private void OnUse()
    {
        starFoot.Complete();
        puddle.DOFade(1, 0.5f);
        AudioManager.Instance.PlaySound("Water2");
        // The fallen sprite fades in after 0.5 s while the standing sprite fades out. The bump
        // starts 0.2 s into that.
        fallenGardian.DOFade(1, .6f).SetDelay(0.5f).OnStart(() => {
            GetComponent<SpriteRenderer>().DOFade(0, .5f);
            fallenGardian.transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).SetDelay(0.2f).OnStart(() => {
                AudioManager.Instance.PlaySound("Blow");
                VibrateManager.Instance.Vibrate(0.2f, 100);
            });
        }).OnComplete(() => {
            ballonText.DOFade(1, 0.5f);

            // Level025TillPhone must be on this same GameObject. It starts inactive and is armed
            // only here, after the fall.
            GetComponent<Level025TillPhone>().active = true;
        });
    }

    #endregion MY_METHODS
}
