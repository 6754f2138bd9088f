/*
 * Cycles a toy's color on each click and swaps its sprite from the tree's color list, then asks
 * the tree to check once a short shake ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level125Toy : MonoBehaviour, IPointerClickHandler
{
    public Level125ToyColor color;

    public Level125Tree tree;

    private SpriteRenderer rend;

    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Bell");
        // Completing a running shake fires its pending check, so rapid clicks each lead to a
        // check.
        transform.DOKill(true);
        transform.DOShakeScale(0.2f, 0.2f).OnComplete(() =>
        {
            tree.CheckTree();
        });

        ChangeColor();
    }

    private void ChangeColor()
    {
        // Steps through the enum and wraps past YELLOW back to RED. tree.colors is indexed by the
        // enum's integer value.
        color = (Level125ToyColor)((int)color + 1);
        if (color > Level125ToyColor.YELLOW)
        {
            color = Level125ToyColor.RED;
        }

        rend.sprite = tree.colors[(int)color];
    }

    public void Complete()
    {
        GetComponent<Collider2D>().enabled = false;
    }
}
