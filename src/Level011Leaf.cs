/*
 * Clicking once scatters the three leaves to fixed local positions and completes the hint. The
 * array needs at least three entries.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;


public class Level011Leaf : MonoBehaviour, IPointerClickHandler
{
    public Transform[] leafs;
    public TutorialStar starLeafs;

    void Start()
    {
        starLeafs.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starLeafs.Complete();

        AudioManager.Instance.PlaySound("DragPaper");

        leafs[0].DOLocalMove(new Vector3(0.2f, -0.27f, -0.01f), 0.5f);
        leafs[1].DOLocalMove(new Vector3(-0.3f, -0.1f, -0.02f), 0.5f);
        leafs[2].DOLocalMove(new Vector3(-0.15f, 0.19f, -0.03f), 0.5f);

        // Disabling the collider and component stops further clicks from moving the leaves again.
        GetComponent<Collider2D>().enabled = false;
        enabled = false;
    }
}
