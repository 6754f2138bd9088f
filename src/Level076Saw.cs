/*
 * Runs a sawing game: using sawEntity fades the saw in and enables its collider, and the player
 * then drags the saw back and forth. Each push past the far threshold counts a stroke, plays the
 * sawing sound and lowers the saw. Each pull back below the near threshold readies the next
 * stroke. After the eighth stroke the saw fades out, its collider turns off and crateRight is
 * enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level076Saw : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	public EngineEvent onEndDrag;
	public EngineEvent onBeginDrag;
	public EngineEvent onDrag;
	public Collider2D crateRight;
	public bool holdX;
	public bool holdY;
	public Entity sawEntity;
	public TutorialStar starSaw;
	public TutorialStar starCrate;

	SpriteRenderer rend;
	Collider2D collider;

	Vector3 initialPosition;
	Vector3 touchPosition;
	Vector3 targetPosition;
	bool isComplete;
	bool isUse;
	/// <summary>
	/// Strokes made so far. Every limit in the drag handler shifts with it.
	/// </summary>
	int count;
	AudioSource audio;

    public void Awake()
    {
		// The events are created in Awake, so other components can add actions to them in their
		// own Start.
		onEndDrag = new EngineEvent();
		onBeginDrag = new EngineEvent ();
		onDrag = new EngineEvent ();
		targetPosition = new Vector3 ();
    }

	public void Start ()
	{
		audio = GetComponent<AudioSource> ();
		collider = GetComponent<Collider2D> ();
		rend = GetComponent<SpriteRenderer> ();
		sawEntity.onUse.AddAction (OnUseSaw);
		sawEntity.minDistance = 1f;

		onDrag.AddAction (delegate {
			// Clamps x to the track, which shifts left as strokes add up: with count 0 it runs
			// from 0 to 0.7, and with count 3 from -0.12 to 0.55.
			if (transform.localPosition.x < 0 - count * 0.04f) {
				transform.localPosition = new Vector3 (0 - count * 0.04f, transform.localPosition.y, transform.localPosition.z);
			} else if (transform.localPosition.x > 0.7f - count * 0.05f) {
				transform.localPosition = new Vector3 (0.7f - count * 0.05f, transform.localPosition.y, transform.localPosition.z);
			}
			// isUse marks a push that has already been counted, so each push scores once. Pulling
			// back below 0.2 - count * 0.04 clears it; with count 3, that means below 0.08.
			if (transform.localPosition.x > 0.6f - count * 0.04f) {
				if (!isUse) {
					isUse = true;
					count++;
					audio.pitch = 1;
					audio.Play ();
					// Each stroke lowers the saw by count * 0.03. initialPosition's y is re-based so
					// the next drag frame keeps the lowered spot; its x stays, as the drag adds the
					// pointer's offset to it.
					transform.DOLocalMoveY (transform.localPosition.y - count * 0.03f, 0.2f).OnComplete (() => {
						initialPosition.y = transform.localPosition.y;
					});
					// count passes 7 on the eighth stroke.
					if (count > 7) {
						starCrate.Show ();
						starSaw.Complete ();
						isComplete = true;
						rend.DOFade (0, 0.5f).OnComplete (delegate
						{
							collider.enabled = false;
							crateRight.enabled = true;
						});
						AudioManager.Instance.PlaySound ("Magic");
					}
				}
			} else if(transform.localPosition.x < 0.2f - count * 0.04f && isUse){
				isUse = false;
				audio.pitch = 1.2f;
				audio.Play ();
			}
		});
	}

	void OnUseSaw()
	{
		AudioManager.Instance.PlaySound ("Tap");
		rend.DOFade (1, 0.5f);
		collider.enabled = true;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!isComplete) {
			if (onBeginDrag != null) {
				onBeginDrag.Execute ();
			}
			touchPosition = Camera.main.ScreenToWorldPoint (eventData.position);
			initialPosition = transform.localPosition;
			AudioManager.Instance.PlaySound ("Tap");
		}
    }

    public void OnDrag(PointerEventData eventData)
    {
		if (!isComplete) {
			if (holdX) {
				// holdX keeps x fixed so that only y follows the pointer, and holdY keeps y fixed.
				targetPosition.Set (initialPosition.x, initialPosition.y + (Camera.main.ScreenToWorldPoint (eventData.position).y - touchPosition.y), initialPosition.z);
			} else if (holdY) {
				targetPosition.Set (initialPosition.x + (Camera.main.ScreenToWorldPoint (eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);
			} else {
				targetPosition.Set (initialPosition.x + (Camera.main.ScreenToWorldPoint (eventData.position).x - touchPosition.x), initialPosition.y + (Camera.main.ScreenToWorldPoint (eventData.position).y - touchPosition.y), initialPosition.z);
			}
			transform.localPosition = targetPosition;
			if (onDrag != null) {
				onDrag.Execute ();
			}
		}
    }

    public void OnEndDrag(PointerEventData eventData)
    {
		if (!isComplete) {
			if (onEndDrag != null) {
				onEndDrag.Execute ();
			}
		}
    }
}
