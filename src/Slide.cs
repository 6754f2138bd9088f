using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// This class turns a swipe over the current gameObject into a slide left, right, up or down, and
/// a tap into a click.
/// </summary>
public class Slide : MonoBehaviour, IBeginDragHandler, IDragHandler, IPointerClickHandler
{
    public EngineEvent onLeftSlide;
    public EngineEvent onRightSlide;
    public EngineEvent onTopSlide;
    public EngineEvent onDownSlide;
    public EngineEvent onClick;

    //на сколько пикселей палец должен сдвинуться, чтобы это был свайп
    public float swipeDistance = 50f;

    private Vector2 beginPosition;
    private bool isSwiped;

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
        isSwiped = false;
    }

    /// <summary>
    /// A swipe counts once per drag, as soon as the finger has moved swipeDistance pixels, so the
    /// slide comes before the release. The longer side of the move gives its direction; a diagonal
    /// one at exactly 45 degrees counts as vertical.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        Vector2 swipe = eventData.position - beginPosition;
        if (isSwiped || swipe.magnitude < swipeDistance)
            return;
        isSwiped = true;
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

    public void OnPointerClick(PointerEventData eventData)
    {
        onClick.Execute();
    }
}
