/*
 * A curtained window in a memory puzzle. A click opens its curtain and sends its value to
 * Level041ButtonController, unless the controller has locked input.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level041Button : MonoBehaviour, IPointerClickHandler {
	public Level041ButtonController controller;
	public string value;
	public TutorialStar star;
	public SpriteRenderer openedRend, closedRend;
	
	private void Start() {
		star.Show();
	}
	
	public void OnPointerClick(PointerEventData eventData) {
		if (!controller.isComplete) {
			AudioManager.Instance.PlaySound("Leaves");
			SwitchCurtain(true);
			controller.PutValue(value);
		}
	}

	public void SwitchCurtain(bool open) {
		// Stopping running fades first lets a new open or close override one still in progress.
		openedRend.DOKill();
		closedRend.DOKill();

		if (open) {
			openedRend.DOFade(1f, 0.5f);
			closedRend.DOFade(0f, 0.6f);
		} else {
			openedRend.DOFade(0f, 0.6f);
			closedRend.DOFade(1f, 0.5f);
		}
	}
}
