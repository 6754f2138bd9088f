using UnityEngine;
using DG.Tweening;

/// <summary>
/// Each stone placed in the basket lowers it and raises the tablet. When the basket is full, the
/// tablet becomes clickable.
/// </summary>
public class Level104Basket : MonoBehaviour
{
    public Entity[] stonesEntity;
    public SpriteRenderer[] stonesOnBasket;

    public Transform tabletRope;
    public Transform basketRope;

    public Collider2D tablet;

    public TutorialStar starStones;
    public TutorialStar starBasket;

    private int stonesCount;

    private float dist = 0.15f;


    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < stonesEntity.Length; i++)
        {
            stonesEntity[i].onUse.AddAction(AddStone);
        }
        starStones.Show();
        starBasket.Show();
    }

    void AddStone()
    {
        AudioManager.Instance.PlaySound("BreakBarrel");
        // Finishes any running rope tweens first, so each new move starts from the end of the last
        // and steps of 0.15 add up without loss.
        tabletRope.DOKill(true);
        basketRope.DOKill(true);
        // stonesOnBasket must have at least as many entries as stones that can be used, or this
        // index runs past its end.
        stonesOnBasket[stonesCount].DOFade(1f, 0.2f);
        stonesCount++;
        tabletRope.DOLocalMoveY(tabletRope.localPosition.y + dist, 0.5f);
        basketRope.DOLocalMoveY(basketRope.localPosition.y - dist, 0.5f);
        if(stonesCount == stonesOnBasket.Length)
        {
            starBasket.Complete();
            starStones.Complete();
            tablet.enabled = true;
            // Disables this component after the basket is full. The stone handlers stay
            // registered.
            this.enabled = false;
        }
    }
}
