/*
 * A clickable dial that steps State through 0 to 6 and slides to the matching heigth entry. After
 * each move the door checks whether every dial matches the value for its current step.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level100Controller : MonoBehaviour , IPointerClickHandler {

	public Level100Door doorController;
	public TutorialStar star;
	public float[] heigth = new float[7];
	public int[] values = new int[4];

	public int State{get;private set;}

	void Start () {
		star.Show();
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		if(!doorController.IsComplete){
		// The collider stays off until the slide ends, so clicks cannot stack tweens or skip
		// states.
		GetComponent<Collider2D>().enabled = false;
		// State 6 wraps to 0, so heigth needs seven entries.
		if (State >= 6) {
			State = 0;
		} else {
			State++;
		}

		AudioManager.Instance.PlaySound ("AxeHit");

		transform.DOLocalMoveY (heigth[State], 0.3f).OnComplete (() => {
			GetComponent<Collider2D> ().enabled = true;
			doorController.CheckPoints();
		});
		}
	}

	public bool IsValidValue ()
	{
		// values is indexed by the door's step, which runs from 0 to 3, so it needs four entries.
		if (values[doorController.step].Equals (State)) {
			return true;
		}
		return false;
	}
}
