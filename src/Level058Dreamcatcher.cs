/*
 * Dreamcatcher that flies to its slot when clicked. It fades the slot's catcher in and itself out,
 * then asks the controller to check whether all are placed.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;

public class Level058Dreamcatcher : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer catcher;

    public TutorialStar star;
    public Level058Controller controller;

    private bool isActive;
    private Collider2D collider;
    private SpriteRenderer rend;

    void Start()
    {
        collider = GetComponent<Collider2D>();
        rend = GetComponent<SpriteRenderer>();

        star.Show();
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        star.Complete();
        AudioManager.Instance.PlaySound("Tap");
        // Check runs at the end of two chained tweens (0.5 s move, then 0.4 s fade), so the
        // last-clicked catcher is the one that triggers completion.
        transform.DOMove(catcher.transform.position, 0.5f).OnComplete(() =>
        {
            catcher.DOFade(1f, 0.3f);
            rend.DOFade(0f, 0.4f).OnComplete(() =>
            {
                controller.Check();
            });
        });
        // Marked active at click time, before the tweens, so a Check from another catcher already
        // sees this one. The collider is disabled to block repeat clicks.
        isActive = true;
        collider.enabled = false;
    }


    public bool IsActive()
    {
        if (isActive)
            return true;

        return false;
    }
}
