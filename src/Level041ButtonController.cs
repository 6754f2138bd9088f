/*
 * Checks the order of window clicks through the inherited Value events. The windows show open for
 * 1.5 seconds, then close and become clickable. A wrong value locks input and closes every curtain
 * after 0.5 seconds. A correct one disables the windows and completes the level.
 */
using UnityEngine;

public class Level041ButtonController : Value {
	public Level041Button[] buttons;
	public bool isComplete { get; private set; }
	public LocationController controller;

	private void Start() {
		notCorrectValue.AddAction(OnWrongValue);
		onComplete.AddAction(OnCorrectValue);
		Invoke("HideButtons", 1.5f);
	}

	public void HideButtons() {
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].SwitchCurtain(false);
			buttons[i].GetComponent<Collider2D>().enabled = true;
		}
	}

	private void OnWrongValue() {
		isComplete = true;
		Invoke("DeactivateButtons", 0.5f);
	}

	private void DeactivateButtons() {
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].SwitchCurtain(false);
			if (i == buttons.Length - 1) {
				// Input unlocks only after the last window closes, so with no windows it stays
				// locked.
				isComplete = false;
			}
		}
	}

	private void OnCorrectValue() {
		isComplete = true;
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].GetComponent<Collider2D>().enabled = false;
			buttons[i].star.Complete();
		}

		controller.CompleteLevel();
	}
}
