/*
 * Drags an object along one local axis, from its start toward start plus distance, and accepts
 * only moves toward that end. Once it comes within limit of the end, it snaps there with an
 * elastic tween. It then turns off its collider and itself and raises onComplete, which here
 * enables the key collider and moves the tutorial stars on. While dragging, the object's scale
 * grows with its local x.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level076DragCrate : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerUpHandler, IPointerDownHandler {

	public float distance;
	public bool isYAxis;
	public float limit;
	public EngineEvent onComplete;
	public EngineEvent onDrag;
	public Collider2D keyEntity;
	public TutorialStar starKey;
	public TutorialStar starCrate;

	/// <summary>
	/// Local-space bounds of the track. endBorder lies below startBorder when distance is negative.
	/// </summary>
	float startBorder;
	float endBorder;
	Vector3 initialPosition;
	Vector3 touchPosition;
	Vector3 targetPosition;
	protected bool complete;
	Vector2 startPos;
	float size = 1;

	public virtual void Start ()
	{
		startPos = transform.localPosition;
        // Start replaces both events, so handlers must be added after Start has run.
        onComplete = new EngineEvent();
		onDrag = new EngineEvent ();
		targetPosition = new Vector3 ();
		complete = false;

		ConvertLocalToGlobal ();

		onComplete.AddAction (delegate {
			keyEntity.enabled = true;
			starKey.Show ();
			starCrate.Complete ();
		});
	}

	void ConvertLocalToGlobal(){
		if (isYAxis) {
			startBorder = transform.localPosition.y;
			endBorder = startBorder + distance;
		} else {
			startBorder = transform.localPosition.x;
			endBorder = startBorder + distance;
		}
	}

	void OnComplete ()
	{
		GetComponent<Collider2D> ().enabled = false;
		if (onComplete != null) {
			onComplete.Execute ();
		}

		enabled = false;
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!complete) {
			touchPosition = Camera.main.ScreenToWorldPoint (eventData.position);
			initialPosition = transform.localPosition;
			AudioManager.Instance.PlaySound ("DragWood");
		}
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!complete) {
			if (isYAxis) {
				targetPosition.Set(initialPosition.x, initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), initialPosition.z);
				// A frame's move is applied only while the crate lies between the borders and the
				// target moves toward endBorder. The second clause covers a negative distance, and
				// moves back toward the start are ignored.
				if (transform.localPosition.y < endBorder && transform.localPosition.y >= startBorder && targetPosition.y > transform.localPosition.y 
					|| transform.localPosition.y > endBorder && transform.localPosition.y <= startBorder && targetPosition.y < transform.localPosition.y) {
					transform.localPosition = targetPosition;
					if (startBorder < endBorder) {
						// With startBorder 0, distance 2 and limit 0.3, completion begins once y
						// reaches 1.7. Setting complete first keeps later drag frames from
						// restarting the tween.
						if (transform.localPosition.y >= endBorder - limit) {
							complete = true;
							transform.DOLocalMoveY (endBorder, 0.5f).OnComplete (() => OnComplete ()).SetEase (Ease.OutElastic);
						}
						if (onDrag != null) {
							onDrag.Execute ();
						}
					} else if(startBorder > endBorder) {
						if(transform.localPosition.y <= endBorder + limit) {
							complete = true;
							transform.DOLocalMoveY (endBorder, 0.5f).OnComplete (() => OnComplete ()).SetEase (Ease.OutElastic);
						}
						if (onDrag != null) {
							onDrag.Execute ();
						}
					}
				}
			} else {
				targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);
				if (transform.localPosition.x < endBorder && transform.localPosition.x >= startBorder && targetPosition.x > transform.localPosition.x 
					|| transform.localPosition.x > endBorder && transform.localPosition.x <= startBorder && targetPosition.x < transform.localPosition.x)
				{
					transform.localPosition = targetPosition;
					if (startBorder < endBorder) {
						if (transform.localPosition.x >= endBorder - limit) {
							complete = true;
							transform.DOLocalMoveX (endBorder, 0.5f).OnComplete (() => OnComplete ()).SetEase (Ease.OutElastic);
						}
						if (onDrag != null) {
							onDrag.Execute ();
						}
					} else if(startBorder > endBorder) {
						if (transform.localPosition.x <= endBorder + limit) {
							complete = true;
							transform.DOLocalMoveX (endBorder, 0.5f).OnComplete (() => OnComplete ()).SetEase (Ease.OutElastic);
						}
						if (onDrag != null) {
							onDrag.Execute ();
						}
					}			
				}
			}
			// Scale follows local x on both axes: at x 1.5, size becomes 1 + 1.5 / 3 = 1.5.
			size = 1 + transform.localPosition.x / 3;
			transform.localScale = new Vector3(size, size, size);
		}
    }

    public void OnPointerUp(PointerEventData eventData)
    {
		// A release within 0.05 of the start position shakes the crate, as feedback for a tap or
		// for a drag that was refused.
		if (Vector2.Distance (startPos, transform.localPosition) < 0.05f) {
			transform.DOShakeScale (0.2f, 0.1f, 10, 90);
		}
    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }
}
