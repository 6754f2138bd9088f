using DG.Tweening;
using UnityEngine;

public class Level120BottomIcicles : MonoBehaviour
{
    public bool IsComplete { get; private set; } = false;

    public Entity hammerEntity;

    public SpriteRenderer brokenIcicles;

    public Level120Jar jar;

    private int iciclesCount = 4;

    private void Start()
    {
        // The hammer must survive each hit so it can break all four icicles, and it is destroyed
        // by hand after the last one.
        hammerEntity.IsDestroy = false;
        hammerEntity.onUse.AddAction(OnUse);
    }

    private void OnUse()
    {
        var icicle = hammerEntity.GetUsedObject();
        // A hit icicle leaves the hammer's targets at once, so a second drop on it during its
        // fade does not count it again.
        hammerEntity.objects = System.Array.FindAll(hammerEntity.objects, o => o != icicle);
        iciclesCount--;
        AudioManager.Instance.PlaySound("Blow");
        AudioManager.Instance.PlaySound("Glass");
        icicle.DOShakeScale(0.1f, 0.1f);
        icicle.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(() =>
        {
            // Moving the faded icicle off to the side keeps it from being hit again.
            icicle.transform.position = new Vector3(5, 0, 0);
        });
        // Four hits of 0.25 bring the broken pile from transparent to fully opaque. The target
        // comes from the count, so a hit while the previous fade runs still ends a full step up.
        brokenIcicles.DOFade((4 - iciclesCount) * 0.25f, 0.5f);

        if (iciclesCount <= 0)
        {
            hammerEntity.Destroy();
            IsComplete = true;
            jar.CheckAllIcicles();
        }
    }
}
