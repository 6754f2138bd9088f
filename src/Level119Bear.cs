/*
 * Shaking the phone brings the honey into view and enables its collider after a 0.3 s fade. Using
 * the honey puts it on the bear, marks the bear active and asks the controller whether the level
 * is done.
 */
using UnityEngine;
using DG.Tweening;

public class Level119Bear : ShakePhone
{
    public Entity honey;
    public SpriteRenderer honeyOnBear;
    public Level119AnimalsController controller;
    /// <summary>
    /// Set only when the honey is used, and never cleared.
    /// </summary>
    public bool IsActive { get; private set; }

    public override void Start()
    {
        base.Start();

        onShakeComplete += OnShakeComplete;

        honey.onUse.AddAction(delegate ()
        {
            AudioManager.Instance.PlaySound("AxeHit");
            honeyOnBear.DOFade(1, 0.3f);
            honeyOnBear.transform.DOScale(0.8f, 0.3f).SetDelay(0.1f);
            IsActive = true;
            controller.CheckAnimals();
        });
    }

    private void OnShakeComplete()
    {
        AudioManager.Instance.PlaySound("HitWood");
        honey.transform.DOScale(1.3f, 0.3f);
        honey.GetComponent<SpriteRenderer>().DOFade(1, 0.3f).OnComplete(
        delegate ()
        {
            honey.GetComponent<Collider2D>().enabled = true;
        });
    }
}
