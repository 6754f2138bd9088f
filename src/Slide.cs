using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This class turns a swipe over the current gameObject into a slide left, right, up or down, and
/// a tap into a click.
/// </summary>
public class Slide : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public EngineEvent onLeftSlide;
    public EngineEvent onRightSlide;
    public EngineEvent onTopSlide;
    public EngineEvent onDownSlide;
    public EngineEvent onClick;

    private Vector2 beginPosition;

    /// <summary>
    /// The events are created in Awake, so subclasses can add to them in their own Start.
    /// </summary>
    void Awake()
    {
        onLeftSlide = new EngineEvent();
        onRightSlide = new EngineEvent();
        onTopSlide = new EngineEvent();
        onDownSlide = new EngineEvent();
        onClick = new EngineEvent();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        beginPosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    /// <summary>
    /// The longer side of the swipe gives its direction; a diagonal one at exactly 45 degrees counts
    /// as vertical.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        Vector2 swipe = eventData.position - beginPosition;
        if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
        {
            if (swipe.x > 0)
                onRightSlide.Execute();
            else
                onLeftSlide.Execute();
        }
        else if (swipe.y > 0)
            onTopSlide.Execute();
        else
            onDownSlide.Execute();
    }

    /// <summary>
    /// The release of a swipe is not a click: the click comes before the end of the drag.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!eventData.dragging)
            onClick.Execute();
    }
}
