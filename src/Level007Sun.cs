/*
 * Lets the player drag the sun vertically, following the pointer. The sun keeps its x and z, and
 * moves only while the new y stays strictly between startBorder and endBorder.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level007Sun : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public float startBorder;
    public float endBorder;

    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;
    public bool IsEndDrag { get; set; }

	public void Start()
    {
        targetPosition = new Vector3();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Both the pointer's world point and the sun's position are recorded, so OnDrag can apply
        // the pointer's y movement as an offset rather than jumping the sun to the pointer.
        touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        initialPosition = transform.position;
        AudioManager.Instance.PlaySound("DragWood");
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (IsEndDrag) return;

        // The target y is the initial y plus the pointer's y travel. For example, an initial y of
        // 1 with the touch starting at 2 and now at 2.5 gives 1.5.
        targetPosition.Set(initialPosition.x, initialPosition.y + (Camera.main.ScreenToWorldPoint(Input.mousePosition).y - touchPosition.y), initialPosition.z);
        
        // An out-of-range target is ignored, so the sun stays at its last accepted position
        // instead of clamping to the border.
        if(targetPosition.y < endBorder && targetPosition.y > startBorder)
            transform.position = targetPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Only an outside setter can make IsEndDrag true, and this handler resets it to false.
        IsEndDrag = false;
    }
}
