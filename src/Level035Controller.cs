/*
 * Opens the door once every cheese is valid. OpenDoor notifies each cheese, then after one second
 * shakes the door and completes the level when the shake ends.
 */
using DG.Tweening;
using UnityEngine;

public class Level035Controller : MonoBehaviour {
	public Level035Cheese[] cheeses;
	public LocationController controller;
	public Transform door;

	public void CheckCheeses() {
		for (int i = 0; i < cheeses.Length; i++) {
			if (!cheeses[i].IsValid()) {
				break;
			}

			// Reached only if no earlier cheese broke the loop, so an empty array never opens the
			// door.
			if (i == cheeses.Length - 1) {
				OpenDoor();
			}
		}
	}

	private void OpenDoor() {
		for (int i = 0; i < cheeses.Length; i++) {
			cheeses[i].OnComplete();
		}
		
		door.DOShakeScale(0.2f, 0.1f, 10, 90, true).SetDelay(1f).OnStart(delegate() {
			AudioManager.Instance.PlaySound("Unlock");
		}).OnComplete(delegate() {
			controller.CompleteLevel();
		});
	}
}
