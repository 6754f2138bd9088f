/*
 * Click-to-place door part: a tap shrinks it, moves it onto its door slot, swaps its sprite for
 * the slot sprite and reports to the door controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level070Part : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer partOnDoor;
    public Level070DoorController doorController;
    public TutorialStar star;

    private SpriteRenderer rend;
    private Collider2D collider;

    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();

        star.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Disabled at once so further clicks cannot restart the sequence.
        collider.enabled = false;
        star.Complete();

        AudioManager.Instance.PlaySound("Tap");
        transform.DOScale(0.7f, 0.1f).OnComplete(() =>
        {
            transform.DOScale(Vector3.one, 0.1f);
            transform.DORotate(Vector3.zero, 0.1f);
            transform.DOMove(partOnDoor.transform.position, 0.3f).OnComplete(() =>
            {
                partOnDoor.DOFade(1, 0.2f);
                rend.DOFade(0, 0.2f);

                // Must come before CheckParts, which treats a disabled part as placed; the last
                // part to arrive opens the door.
                enabled = false;
                doorController.CheckParts();
            });
        });
    }
}
