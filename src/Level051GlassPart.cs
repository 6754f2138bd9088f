/*
 * A clickable glass piece that changes colour on each click until the controller reports
 * completion: flower pieces cycle Yellow, Red and Green, and other pieces cycle Purple, Blue, Pink
 * and Greeny. Each click tweens the sprite to the new colour and asks the controller to compare
 * all pieces with their valid colours.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level051GlassPart : MonoBehaviour, IPointerClickHandler {

	public enum Colors { Purple, Blue, Pink, Greeny, Yellow, Red, Green }
	public Colors currentColor;
	public Colors validColor;
	public bool isFlower;
	public Level051GlassesController controller;
	public TutorialStar star;

	private SpriteRenderer rend;

	void Start () {
		rend = GetComponent<SpriteRenderer> ();
		star.Show ();
	}

	public void OnPointerClick ( PointerEventData eventData ) {
		if ( !controller.isComplete ) {
			OnClick ();
		}
	}

	private void OnClick () {
		star.Complete ();
		AudioManager.Instance.PlaySound ( "Tap" );
		// Steps to the next enum value, then wraps into the piece's range: a flower at Green (6)
		// becomes 7, which is out of 4 to 6, so it becomes Yellow; a plain piece at Greeny (3)
		// becomes 4 and wraps to Purple.
		if ( ( int ) currentColor > 6 ) {
			currentColor = Colors.Purple;
		} else {
			currentColor += 1;
		}

		if ( isFlower ) {
			if ( ( int ) currentColor < 4 || ( int ) currentColor > 6 ) {
				currentColor = Colors.Yellow;
			}
		} else {
			if ( ( int ) currentColor > 3 ) {
				currentColor = Colors.Purple;
			}
		}

		switch ( currentColor ) {
			case Colors.Purple:
				rend.DOColor ( new Color32 ( 240, 135, 255, 255 ), 0.3f );
				break;
			case Colors.Blue:
				rend.DOColor ( new Color32 ( 170, 225, 255, 255 ), 0.3f );
				break;
			case Colors.Pink:
				rend.DOColor ( new Color32 ( 255, 180, 220, 255 ), 0.3f );
				break;
			case Colors.Greeny:
				rend.DOColor ( new Color32 ( 200, 255, 150, 255 ), 0.3f );
				break;
			case Colors.Yellow:
				rend.DOColor ( new Color32 ( 255, 255, 150, 255 ), 0.3f );
				break;
			case Colors.Red:
				rend.DOColor ( new Color32 ( 255, 140, 140, 255 ), 0.3f );
				break;
			case Colors.Green:
				rend.DOColor ( new Color32 ( 140, 230, 130, 255 ), 0.3f );
				break;
		}
		controller.CheckParts ();
	}

	public bool IsValid () {
		if ( currentColor.Equals ( validColor ) ) {
			return true;
		}
		return false;
	}

	public void Complete () {
		GetComponent<Collider2D> ().enabled = false;
		rend.DOFade ( 0f, 0.9f );
		enabled = false;
	}
}
