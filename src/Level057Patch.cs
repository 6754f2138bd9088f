/*
 * Clickable patch that rips away once: it fades out, then enables the vial's collider, and
 * disables its own collider and component at once so further clicks are ignored.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;


public class Level057Patch : MonoBehaviour, IPointerClickHandler
{
    public Collider2D vial;

    private SpriteRenderer patch;
    private Collider2D collider;

    void Start()
    {
        patch = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("CottonRip");
        patch.DOFade(0f, 0.5f).OnComplete(() =>
        {
            vial.enabled = true;
        });
        collider.enabled = false;
        enabled = false;
    }
}
