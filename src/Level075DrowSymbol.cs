/*
 * Lets the player trace a series of symbol shapes with a magic stick, one shape at a time, with
 * refState as the index of the current shape. A click arms the stick. A drag then starts at the
 * current shape's first point and moves through neighbouring points. Releasing the drag disarms
 * the stick and asks CheckPoints whether every point was visited. A finished shape lights its
 * symbol and activates the next one, and after the last shape the stick fades out and the level
 * completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level075DrowSymbol : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	public Level075Reference[] references;
	public SpriteRenderer[] sumbols;
	public Transform magicSick;
	public LocationController controller;
	public TutorialStar starMagicStick;

	/// <summary>
	/// Index of the shape being traced. It reaches references.Length once all shapes are done, so
	/// it must be range-checked before indexing.
	/// </summary>
	int refState = 0;
	Vector3 startPosMagicStick;
	Vector3 startScaleMagicStick;
	bool isComplete = false;
	bool isActive = false;

	void Start()
	{
		startPosMagicStick = magicSick.transform.position;
		startScaleMagicStick = magicSick.transform.localScale;
		starMagicStick.Show ();
	}
	public void ClickMagicStick()
	{
		// The guard stops repeated clicks from stacking tweens while the stick is armed. The stick
		// tilts 40 degrees and shifts left 0.4 and up 0.3.
		if (!isActive) {
			isActive = true;
			magicSick.DOScale (new Vector3 (0.8f, 1f, 1f), 0.5f);
			magicSick.DORotate (new Vector3 (0, 0, 40), 0.5f);
			magicSick.DOLocalMove (new Vector3 (magicSick.localPosition.x - 0.4f, magicSick.localPosition.y + 0.3f, -0.02f), 0.5f);
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!isComplete && isActive) {
			Vector2 mouseWorld = Camera.main.ScreenToWorldPoint (eventData.position);
			references [refState].transform.position = new Vector3 (mouseWorld.x, mouseWorld.y, -0.02f);
			// Every stroke starts at points[0], whichever point the pointer is near.
			references [refState].currentPoint = references [refState].points [0];
            references[refState].currentPoint.IsUsed = true;
            ShowPoint (0);
            AudioManager.Instance.PlaySound("AxeHit");
        }
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!isComplete && isActive) {
			Vector2 mouseWorld = Camera.main.ScreenToWorldPoint (eventData.position);
			magicSick.DOLocalMove (new Vector3 (mouseWorld.x, mouseWorld.y, -0.02f), 0.1f);
			// A point is taken only if it is unused, within 0.7 world units of the pointer and
			// listed in the current point's direct pair. So from a point whose direct holds B and
			// C, only B or C can come next.
			for (int i = 0; i < references [refState].points.Length; i++) {
				if (Vector2.Distance (references [refState].points [i].transform.position, mouseWorld) < 0.7f && !references [refState].points [i].IsUsed) {
					
					if (references [refState].points [i] == references [refState].currentPoint.direct [0] ||
						references [refState].points [i] == references [refState].currentPoint.direct [1]) 
					{
                        references[refState].points[i].IsUsed = true;
                        AudioManager.Instance.PlaySound("AxeHit");
                        references [refState].currentPoint = references [refState].points [i];
						ShowPoint (i);
					}
				}
			}
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!isComplete && isActive) {
            // Clearing isActive means the stick must be clicked again before the next stroke.
            isActive = false;
            CheckPoints ();
			// Either the failed shape is cleared for another try, or, if CheckPoints just moved
			// on, the next shape's points are reset before the stick returns home.
			if (refState < references.Length) {
				for (int i = 0; i < references [refState].points.Length; i++) {
					references [refState].points [i].ResetPoint ();
				}
				magicSick.DOMove (startPosMagicStick, 0.2f);
				magicSick.DOScale (startScaleMagicStick, 0.2f);
				magicSick.DORotate (Vector3.zero, 0.2f);
			} else {
				starMagicStick.Complete ();
				isComplete = true;
				magicSick.GetComponent<SpriteRenderer> ().DOFade (0, 0.3f).OnComplete (delegate {
					magicSick.gameObject.SetActive (false);
				});
				GetComponent<Collider2D> ().enabled = false;
				controller.CompleteLevel ();
			}
		}
	}

	void CheckPoints()
	{
		// The index is copied because refState is incremented below, while the symbol tween
		// callback still needs the finished shape's index.
		int refId = refState;
		for (int i = 0; i < references [refId].points.Length; i++) {
			if (refId < references.Length) {
				if (!references [refId].points [i].IsUsed) {
					break;
				} else {
                    // Reaching the last index means no earlier point broke the loop, so every
                    // point of the shape was used.
                    if (i == references[refId].points.Length - 1)
                    {
                        AudioManager.Instance.PlaySound("Spell");
                        references[refId].gameObject.SetActive(false);
                        sumbols[refId].transform.DOScale(2, 0.1f).OnComplete(delegate {
                            sumbols[refId].transform.DOScale(1, 0.5f);
                        });
                        sumbols[refId].DOColor(new Color(0.8f, 0, 1), 0.2f);
                        refState++;
                        if (refState < references.Length)
                        {
                            references[refState].gameObject.SetActive(true);
                        }
                    }
				}
			}
		}
	}
	void ShowPoint(int id)
	{
		// The point flashes to 0.6 alpha and fades out. The shape is taken now, as CheckPoints may
		// move refState on before the tween finishes.
		int refId = refState;
		references [refId].points [id].GetComponent<SpriteRenderer> ().DOFade (0.6f, 0.2f).OnComplete (delegate {
			references [refId].points [id].GetComponent<SpriteRenderer> ().DOFade (0, 0.2f);
		});
	}
}
