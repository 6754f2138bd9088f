/*
 * A button that flashes its sprite on click and sends its value to the controller as the fade-out
 * starts, ignoring further clicks until then.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level055Button : MonoBehaviour, IPointerClickHandler {

	public Level055ButtonController controller;
	public string value;
	public TutorialStar star;
	private SpriteRenderer rend;
	private bool isActive;

	void Start () {
		star.Show ();
		rend = GetComponent<SpriteRenderer> ();
	}

	public void OnPointerClick ( PointerEventData eventData ) {
		if ( !isActive ) {
			isActive = true;
			AudioManager.Instance.PlaySound ( "Tap" );
			// Stops any fade still running on the sprite before the new flash starts.
			rend.DOKill ();
			rend.DOFade ( 1f, 0.2f ).OnComplete ( () => {
				// The value is sent when the fade-out begins, 0.2 seconds after the sprite reaches
				// full opacity.
				rend.DOFade ( 0f, 0.2f ).SetDelay ( 0.2f ).OnStart ( () => {
					controller.PutValue ( value );
					isActive = false;
				} );
			} );
		}
	}
}
