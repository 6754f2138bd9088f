/*
 * A paint pot that, when clicked, finishes its tutorial star and passes its colour to the stones
 * controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level053Paint : MonoBehaviour, IPointerClickHandler {

	public Color32 color;
	public Level053Stones stonesController;
	public TutorialStar star;

	void Start () {
		star.Show ();
	}

	public void OnPointerClick ( PointerEventData eventData ) {
		star.Complete ();
		stonesController.AddedColor ( color );
	}
}
