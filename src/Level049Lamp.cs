/*
 * Moves a lamp sprite under the pointer while it is dragged and uses its distance to the key
 * Entity to turn that component on or off; a press plays a tap sound and ending the drag settles
 * the lamp at z -0.03.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level049Lamp : MonoBehaviour, IDragHandler, IPointerDownHandler, IEndDragHandler {

	public Entity key;

	public void OnDrag ( PointerEventData eventData ) {
		if ( gameObject.activeSelf ) {
			Vector3 mouse = Camera.main.ScreenToWorldPoint ( Input.mousePosition );
			// The 0.5 offset keeps the lamp above the finger, and z -0.05 draws it in front while
			// dragging.
			transform.position = new Vector3 ( mouse.x, mouse.y + 0.5f, -0.05f );

			if ( transform.localPosition.y > 3.6f ) {
				transform.localPosition = new Vector3 ( transform.localPosition.x, 3.6f, transform.localPosition.z );
			} else if ( transform.localPosition.y < -2.1f ) {
				transform.localPosition = new Vector3 ( transform.localPosition.x, -2.1f, transform.localPosition.z );
			}

			// Beyond 2 units the key's enabled flag is left as it was, so it only changes inside
			// that ring: under 1 unit turns it on, 1 to 2 turns it off.
			if ( key != null && Vector2.Distance ( key.transform.localPosition, transform.localPosition ) < 2f ) {
				if ( Vector2.Distance ( key.transform.localPosition, transform.localPosition ) < 1f ) {
					key.enabled = true;
				} else {
					key.enabled = false;
				}
			}
		}
	}

	public void OnEndDrag ( PointerEventData eventData ) {
		transform.localPosition = new Vector3 ( transform.localPosition.x, transform.localPosition.y, -0.03f );
	}

	public void OnPointerDown ( PointerEventData eventData ) {
		AudioManager.Instance.PlaySound ( "Tap" );
	}
}
