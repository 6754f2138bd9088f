/*
 * A phone-shake step that starts switched off. When a shake completes, it shakes the location,
 * hides the Zzz, closed eyes and shaltaiSits sprites, shows shaltaiSleeps and reveals the key.
 */
using UnityEngine;
using DG.Tweening;

public class Level023ShakePhone : ShakePhone
{
    #region PUBLIC_VARS

    public SpriteRenderer sleepZzz;
    public SpriteRenderer closedEyes;
    public SpriteRenderer shaltaiSits;
    public SpriteRenderer shaltaiSleeps;
    public SpriteRenderer key;

    #endregion PUBLIC_VARS

    #region UNITY_CALLS

    public override void Start()
    {
        base.Start();
        // Set after base.Start so the step starts off. Level023Vinil calls Activate on it later.
        active = false;
        onShakeComplete += delegate ()
        {
            GameManager.Instance.currentLocationController.Shake(1f, 0.3f);
            sleepZzz.DOFade(0, 0.5f);
            closedEyes.DOFade(0, 0.5f);
            shaltaiSits.DOFade(0, 0.5f);
            shaltaiSleeps.DOFade(1, 0.5f);
            // The key's collider is enabled only when its fade-in ends, so it cannot be picked up
            // while still invisible.
            key.DOFade(1, 0.5f).OnComplete(() => {
                AudioManager.Instance.PlaySound("Blow");
                VibrateManager.Instance.Vibrate(0.2f, 100);
                key.GetComponent<Collider2D>().enabled = true;
            }).OnStart(() => {
                shaltaiSleeps.transform.DOShakeScale(0.3f, 0.1f, 10, 90, true).SetDelay(0.2f);
            });
        };
    }

    #endregion UNITY_CALLS
}
