/*
 * A horizontal slider. The object follows the pointer's x travel in local space while staying
 * strictly between startBorder and endBorder. Coming within 0.2 of either border snaps it to that
 * border, disables its collider and locks it. Releasing it near its start position gives a shake
 * as feedback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level010Drag : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public float startBorder;
    public float endBorder;

    private bool isComplete;
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;
    private Vector2 startPos;

    public void Start()
    {
        // The start position is stored as a Vector2, so the later distance check ignores z.
        startPos = transform.localPosition;
        targetPosition = new Vector3();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.localPosition;
        AudioManager.Instance.PlaySound("DragWood");
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isComplete == true) return;

        // The pointer's travel is measured in world units and added to the local x. For example,
        // with borders of -1 and 1, an initial x of 0 and 0.85 of leftward travel, the target is
        // -0.85.
        targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);

        if (targetPosition.x < endBorder && targetPosition.x > startBorder)
        {
            transform.localPosition = targetPosition;

            // In that example, -0.85 is below -1 + 0.2 = -0.8, so the slider snaps to -1 and
            // completes.
            if (transform.localPosition.x < startBorder + 0.2f)
            {
                transform.DOLocalMoveX(startBorder, 0.3f).SetEase(Ease.OutExpo);
                GetComponent<Collider2D>().enabled = false;
                isComplete = true;
            }
            else if (transform.localPosition.x > endBorder - 0.2f)
            {
                transform.DOLocalMoveX(endBorder, 0.3f).SetEase(Ease.OutExpo);
                GetComponent<Collider2D>().enabled = false;
                isComplete = true;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A release within 0.05 of the start position counts as a tap without a drag, and the
        // object shakes.
        if (Vector2.Distance(startPos, transform.localPosition) < 0.05f)
            transform.DOShakeScale(0.2f, 0.1f, 10, 90, true);
    }

    /// <summary>
    /// This handler is needed because Unity's EventSystem sends pointer-up events only to objects
    /// that also handle pointer-down.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
