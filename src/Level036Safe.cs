/*
 * One safe in a shuffle puzzle run by Level036SafesController. A click counts only while the
 * controller marks the doors active. Clicking the safe whose id equals the controller's State
 * reveals its cheese and makes it usable. Any other safe shows only its opened sprite, then the
 * correct safe opens and a new mix starts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level036Safe : MonoBehaviour, IPointerClickHandler {
	public SpriteRenderer openedSafe;
	public SpriteRenderer cheese;
	
	public int id;
	public Level036SafesController safesController;

	public TutorialStar star;

	private void Start() {
		star.Show();
		// Using this safe's cheese calls the controller's OpenDoor.
		cheese.GetComponent<Entity>().onUse.AddAction(safesController.OpenDoor);
	}

	public void OnPointerClick(PointerEventData eventData) {
		ClickSafe();
	}

	private void ClickSafe() {
		if (safesController.IsActiveSafeDoors && id.Equals(safesController.State)) {
			ChangeSafeState(true, 1f);
			AudioManager.Instance.PlaySound("Beep");
			cheese.GetComponent<Collider2D>().enabled = true;
			safesController.DeactivateSafes();
		} else if (safesController.IsActiveSafeDoors && !id.Equals(safesController.State)) {
			ChangeSafeState(false, 1f);
			AudioManager.Instance.PlaySound("Beep");
			Invoke("OpenCorrectSafe", 0.5f);
			Invoke("NextMix", 2f);
		}
	}

	public void ChangeSafeState(bool isUseCheese, float alpha) {
		safesController.Light();
		// Clearing the flag at once makes further clicks do nothing until the green-light tween in
		// Mix sets it again.
		if (safesController.IsActiveSafeDoors) {
			safesController.IsActiveSafeDoors = false;
		}
		
		openedSafe.DOFade(alpha, 0.5f);
		if (isUseCheese) {
			cheese.DOFade(alpha, 0.5f);
		}
	}

	private void NextMix() {
		safesController.Mix();
	}

	private void OpenCorrectSafe() {
		safesController.OpenCorrectSafe();
	}
}
