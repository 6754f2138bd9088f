/*
 * Drives the throne, which is a shake target held inactive at first. Using the wheels entity on it
 * fits the wheels and calls Activate. When the inherited shake finishes, the throne tips over,
 * slides away and enables the key.
 */
using UnityEngine;
using DG.Tweening;

public class Level027Throne : ShakePhone
{
    public Collider2D key;
    public Entity whellsEntity;
    public SpriteRenderer[] wheels;
    public SpriteRenderer face;

    public TutorialStar starWheel;

    public override void Start()
    {
        base.Start();
        // This stays false until the wheels are used, and OnUse then calls Activate.
        active = false;

        whellsEntity.minDistance = 1f;
        onShakeComplete += OnComplete;
        whellsEntity.onUse += OnUse;
    }

    private void OnUse()
    {
        starWheel.Complete();

        AudioManager.Instance.PlaySound("AxeHit");

        transform.DOShakeScale(0.2f, 0.1f, 10, 90, true);
        for (int i = 0; i < wheels.Length; i++)
            wheels[i].DOFade(1f, 0.5f);

        Activate();
    }

    private void OnComplete()
    {
        face.DOFade(1f, 0.2f);

        transform.DOLocalRotate(new Vector3(0f, 0f, 35), 0.2f).SetEase(Ease.OutElastic).OnComplete(() => {
            // The key's collider is enabled only when the tilt finishes, so it cannot be taken
            // mid-animation.
            key.enabled = true;
            AudioManager.Instance.PlaySound("OpeningShutters");
        });

        transform.DOLocalMoveX(5f, 1f).SetEase(Ease.InExpo);
    }
}
