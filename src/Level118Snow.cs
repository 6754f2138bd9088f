using UnityEngine;
using DG.Tweening;

public class Level118Snow : ShakePhone
{
    public bool isActive;
    public Collider2D snowflake;

    public override void Start()
    {
        base.Start();

        if(!isActive)
        {
            // Clearing the inherited flag after base.Start keeps the base setup from overriding
            // it; Level118Toy later calls Activate on such snow.
            active = false;
        }

        onShakeComplete += OnShakeComplete;
    }

    private void OnShakeComplete()
    {
        AudioManager.Instance.PlaySound("Leaves");

        transform.DOShakePosition(0.2f, 0.1f, 10, 90, false, true).OnComplete(
        delegate ()
        {
            transform.DOLocalMoveY(-1f, 0.5f);

            GetComponent<SpriteRenderer>().DOFade(0, 0.45f);
            // The snowflake is optional; snow without one just falls and fades.
            if (snowflake != null)
            {
                snowflake.enabled = true;
            }
        });
    }
}
