/*
 * A Till that stays inactive until the stone is dragged away; on till completion it slides aside,
 * then shows the button star, moves the key's start position and enables the button.
 */
using DG.Tweening;
using UnityEngine;

public class Level085TillPhone : Till
{
    public Collider2D button;
    public Entity keyEntity;
    public TutorialStar starButton;

    public override void Start()
    {
        base.Start();
        // Set after base.Start, so it overrides whatever the base leaves.
        active = false;
        onTillComplete.AddAction(() =>
        {
            transform.DOLocalMoveX(2.1f, 1f).OnComplete(() =>
            {
                starButton.Show();
                keyEntity.startPosition = new Vector3(2.1f, -0.3f, -0.04f);
                button.enabled = true;
            });
        });
    }
}
