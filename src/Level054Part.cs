/*
 * A part that turns 60 degrees per click through six states, state 0 being the solved one, and
 * reports to the controller after each turn.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level054Part : MonoBehaviour, IPointerClickHandler {

	public Level054Controller controller;
	public TutorialStar star;

	private int currentState;
	private bool isActive;

	void Start () {
		star.Show ();
		// The state comes from the starting rotation, e.g. 240 degrees gives 4.
		currentState = (int)Mathf.Round( transform.eulerAngles.z / 60 );
	}

	public void OnPointerClick ( PointerEventData eventData ) {
		if ( !controller.IsComplete && !isActive ) {
			RotatePart ();
		}
	}

	private void RotatePart () {
		// isActive blocks clicks until the rotation tween ends, when the controller is asked to
		// check.
		isActive = true;
		star.Complete ();
		AudioManager.Instance.PlaySound ( "Tap" );
		// From state 5 the next click returns to 0 by rotating to angle 0 rather than adding 60.
		if ( currentState < 5 ) {
			currentState += 1;
			int angle = ( int ) Mathf.Round ( transform.eulerAngles.z + 60f );
			Rotarion ( angle );
		} else {
			currentState = 0;
			Rotarion ( 0 );
		}
	}

	private void Rotarion ( int angle ) {
		transform.DORotate ( new Vector3 ( 0f, 0f, angle ), 0.5f ).SetEase ( Ease.InOutElastic ).OnComplete ( () => {
			isActive = false;
			controller.CheckParts ();
		} );
	}

	public bool IsValidState () {
		if ( currentState.Equals ( 0 ) ) {
			return true;
		}
		return false;
	}

	public void Deactivate () {
		GetComponent<Collider2D> ().enabled = false;
		GetComponent<SpriteRenderer> ().DOFade ( 0f, 1f );
		enabled = false;
	}
}
