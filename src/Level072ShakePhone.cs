/*
 * On shake completion the tree tips back then swings, the key chain drops and fades while the
 * loose key fades in and straightens; the chest's collider is enabled after the swing and the
 * key's after the drop.
 */
using UnityEngine;
using DG.Tweening;

public class Level072ShakePhone : ShakePhone
{
    public Collider2D chestOnGround;
    public SpriteRenderer keyEntity;
    public SpriteRenderer keyChain;

    public override void Start()
    {
        base.Start();

        onShakeComplete += OnShakeComplete;
    }

    void OnShakeComplete()
    {
        AudioManager.Instance.PlaySound("Leaves");
        transform.DORotate(new Vector3(0, 0, -5), 0.2f).OnComplete(() =>
        {
            keyChain.DOFade(0, 0.2f);
            keyEntity.DOFade(1, 0.2f);
            transform.DORotate(new Vector3(0, 0, 50), 0.6f).OnComplete(() =>
            {
                chestOnGround.enabled = true;
                AudioManager.Instance.PlaySound("Blow");
            });
            keyChain.transform.DOLocalMoveY(-2.4f, 0.5f).OnComplete(() =>
            {
                keyEntity.GetComponent<Collider2D>().enabled = true;
                // Records where the key rests after the drop as its Entity start position.
                keyEntity.GetComponent<Entity>().startPosition = keyEntity.transform.position;
            });
            keyEntity.transform.DORotate(Vector3.zero, 0.25f).SetDelay(0.2f);
        });
    }
}
