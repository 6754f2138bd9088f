/*
 * Opens the shop door on a click: after a shake the sprite fades to full opacity and only then is
 * the green paint's collider enabled, while the door's collider and this component are switched
 * off at once so a second click cannot start it again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level053ShopDoor : MonoBehaviour, IPointerClickHandler {

	public Collider2D greenPaint;

	public void OnPointerClick ( PointerEventData eventData ) {
		AudioManager.Instance.PlaySound ( "Unlock" );
		transform.DOShakeScale ( 0.2f, 0.2f, 10, 90f, true ).OnComplete ( () => {
			GetComponent<SpriteRenderer> ().DOFade ( 1f, 0.5f ).OnComplete ( () => {
				greenPaint.enabled = true;
			} );
		} );
		GetComponent<Collider2D> ().enabled = false;
		enabled = false;
	}
}
