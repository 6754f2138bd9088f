using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This class lets the player drag the current gameObject freely, following the finger.
/// </summary>
public class FreeDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// This event is called when the drag begins.
    /// </summary>
    public EngineEvent onBeginDrag;
    /// <summary>
    /// This event is called while the game object is dragged.
    /// </summary>
    public EngineEvent onDrag;
    /// <summary>
    /// This event is called when the drag ends.
    /// </summary>
    public EngineEvent onEndDrag;

    /// <summary>
    /// While true, the object cannot be dragged and no drag event is called.
    /// </summary>
    public bool isComplete;

    private Vector3 grabOffset;

    /// <summary>
    /// The events are created in Awake, so subclasses can add to them in their own Start.
    /// </summary>
    void Awake()
    {
        onBeginDrag = new EngineEvent();
        onDrag = new EngineEvent();
        onEndDrag = new EngineEvent();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isComplete)
            return;
        // The object keeps its place relative to the finger instead of jumping to it.
        grabOffset = transform.position - Camera.main.ScreenToWorldPoint(eventData.position);
        onBeginDrag.Execute();
    }

    /// <summary>
    /// The object follows the finger in x and y; its z stays.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (isComplete)
            return;
        Vector3 target = Camera.main.ScreenToWorldPoint(eventData.position) + grabOffset;
        transform.position = new Vector3(target.x, target.y, transform.position.z);
        onDrag.Execute();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isComplete)
            return;
        onEndDrag.Execute();
    }
}
