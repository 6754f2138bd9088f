/*
 * Lets the user slide an object along one world axis, X or Y by isYAxis, from its start coordinate
 * toward a border that lies distance units away. Start fixes both borders. OnBeginDrag stores the
 * touch and object positions, and OnDrag moves the object by the pointer delta, but only toward
 * the end border. Within limit of that border, a tween snaps the object onto it, and OnComplete
 * then disables the collider, fires onComplete and disables this component. A release that leaves
 * the object almost where it started shakes its scale instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// This class allows you to drag around the current gameObject.
/// </summary>
public class Drag : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerUpHandler, IPointerDownHandler
{
    /// <summary>
    /// This field is responsible for the distance that the object moves when it is dragged.
    /// </summary>
    public float distance;
    /// <summary>
    /// This field is responsible for the type of displacement (by axis X or by axis Y).
    /// </summary>
    public bool isYAxis;
    /// <summary>
    /// Limit value - after which the object goes to the last coordinate.
    /// </summary>
    public float limit;

    /// <summary>
    /// This event is called at the end of the move.
    /// </summary>
    public EngineEvent onComplete;
    /// <summary>
    /// This event is called while the game object is dragged.
    /// </summary>
    public EngineEvent onDrag;
    /// <summary>
    /// This event is called when the drag begins.
    /// </summary>
    public EngineEvent onBeginDrag;

    /// <summary>
    /// Local start position, kept only for OnPointerUp's did-it-move test; being a Vector2, z is
    /// ignored.
    /// </summary>
    private Vector2 startPos;

    private float startBorder;
    /// <summary>
    /// endBorder is startBorder plus distance, so a negative distance puts the end before the start
    /// on the axis.
    /// </summary>
    private float endBorder;
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;

    /// <summary>
    /// Set as soon as the snap tween starts, so the drag handlers ignore all input during and after
    /// the snap.
    /// </summary>
    protected bool complete;

    #region MonoBehaviour implementation

    public virtual void Start()
    {
        startPos = this.transform.localPosition;
        // The events are replaced here, so listeners must be added after Start runs; any added
        // earlier are discarded.
        onComplete = new EngineEvent();
        onDrag = new EngineEvent();
        onBeginDrag = new EngineEvent();
        targetPosition = new Vector3();
        complete = false;
        // The borders come from the world position at Start and are not updated if the object or
        // its parent moves later.
        ConvertLocalToGlobal();
    }

    #endregion

    #region Private methods

    private void ConvertLocalToGlobal()
    {
        if(isYAxis)
        {
            startBorder = transform.position.y;
            endBorder = startBorder + distance;
        }       
        else
        {
            startBorder = transform.position.x;
            endBorder = startBorder + distance;
        }
    }

    private void OnComplete()
    {
        GetComponent<Collider2D>().enabled = false;

        if (onComplete != null)
            onComplete.Execute();

        this.enabled = false;
    }

    #endregion

    #region IBeginDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            if (onBeginDrag != null)
                onBeginDrag.Execute();

            // Converted to world space so the pointer delta is in the same units as the borders.
            touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
            initialPosition = this.transform.position;
            AudioManager.Instance.PlaySound("DragWood");
        }
    }

    #endregion

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            if(isYAxis)
            {
                // Only y follows the pointer; x and z stay at their values from drag start. For
                // example, initial y 1, touch y 2 and pointer y 2.5 give a target y of 1.5.
                targetPosition.Set(initialPosition.x, initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), initialPosition.z);

                // Ascending case, startBorder <= y < endBorder: the target is taken only if it is
                // higher, so the object can never be pushed back.
                if (this.transform.position.y < endBorder && this.transform.position.y >= startBorder)
                {
                    if (targetPosition.y > this.transform.position.y)
                    {
                        this.transform.position = targetPosition;
                        if (startBorder < endBorder)
                        {
                            // With start 0, distance 2 and limit 0.3, reaching y 1.7 completes the
                            // drag, and the object then springs to 2 over 0.5 seconds.
                            if (this.transform.position.y >= endBorder - limit)
                            {
                                complete = true;
                                this.transform.DOMoveY(endBorder, 0.5f, false).OnComplete(() => OnComplete()).SetEase(Ease.OutElastic);
                            }

                            // onDrag fires only for frames that actually moved the object forward.
                            if (onDrag != null)
                                onDrag.Execute();
                        }
                    }

                }
                // Descending case for a negative distance. With start 0 and distance -2, only
                // downward moves inside -2 < y <= 0 count, and with limit 0.3 the drag completes
                // at y <= -1.7.
                if (this.transform.position.y > endBorder && this.transform.position.y <= startBorder)
                {
                    if (targetPosition.y < this.transform.position.y)
                    {
                        this.transform.position = targetPosition;
                        if (startBorder > endBorder)
                        {
                            if (this.transform.position.y <= endBorder + limit)
                            {
                                complete = true;
                                this.transform.DOMoveY(endBorder, 0.5f, false).OnComplete(() => OnComplete()).SetEase(Ease.OutElastic);
                            }

                            if (onDrag != null)
                                onDrag.Execute();
                        }
                    }
                }
            }          
            else
            {
                // X-axis branch, mirroring the Y logic above with y and z held at their drag-start
                // values.
                targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);

                if (this.transform.position.x < endBorder && this.transform.position.x >= startBorder)
                {
                    if (targetPosition.x > this.transform.position.x)
                    {
                        this.transform.position = targetPosition;
                        if (startBorder < endBorder)
                        {
                            if (this.transform.position.x >= endBorder - limit)
                            {
                                complete = true;
                                this.transform.DOMoveX(endBorder, 0.5f, false).OnComplete(() => OnComplete()).SetEase(Ease.OutElastic);
                            }

                            if (onDrag != null)
                                onDrag.Execute();
                        }
                    }

                }
                if (this.transform.position.x > endBorder && this.transform.position.x <= startBorder)
                {
                    if (targetPosition.x < this.transform.position.x)
                    {
                        this.transform.position = targetPosition;
                        if (startBorder > endBorder)
                        {
                            if (this.transform.position.x <= endBorder + limit)
                            {
                                complete = true;
                                this.transform.DOMoveX(endBorder, 0.5f, false).OnComplete(() => OnComplete()).SetEase(Ease.OutElastic);
                            }

                            if (onDrag != null)
                                onDrag.Execute();
                        }
                    }
                }
            }           
        }
    }
    #endregion

    #region IPointerUpHandler implementation
    public void OnPointerUp(PointerEventData eventData)
    {
        // A release within 0.05 local units of the start counts as a tap on an unmoved object.
        if(Vector2.Distance(startPos, this.transform.localPosition) < 0.05f)
        {
            // Any running tween on the transform is finished immediately, so the shake starts from
            // a settled scale and position.
            this.transform.DOKill(true);
            this.transform.DOShakeScale(0.2f, 0.1f, 10, 90f, true);
        }
    }
    #endregion

    #region IPointerDownHandler implementation
    /// <summary>
    /// Left empty on purpose, because Unity's event system sends OnPointerUp only to the object
    /// that handled the pointer press.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
       
    }
    #endregion
}
