/*
 * Subscribes to the inherited onComplete event. When it fires, the bell buttons are disabled, the
 * level completes, the door shakes and this component turns itself off.
 */
using DG.Tweening;
using UnityEngine;

public class Level037BtnController : Value {
	public Collider2D[] buttons;
	public LocationController controller;
	public Transform door;

	private void Start() {
		onComplete.AddAction(OnComplete);
	}

	private void OnComplete() {
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].enabled = false;
		}
		
		controller.CompleteLevel();
		door.DOShakeScale(0.3f, 0.2f, 10, 90, true);
		this.enabled = false;
	}
}
