/*
 * Runs the safe-shuffle puzzle, where State holds the id of the safe with the cheese. Mix hides
 * all safes and advances State a random number of times through a fixed cycle. It shows that count
 * on the numbers sprite, then turns the lamp green to allow one click. Safes call back into Light,
 * OpenCorrectSafe, DeactivateSafes and Mix, and using the cheese calls OpenDoor.
 */
using DG.Tweening;
using UnityEngine;

public class Level036SafesController : MonoBehaviour {
	public int State { get; private set; }
	
	public Level036Safe[] safes;
	public SpriteRenderer redLight;
	public SpriteRenderer greenLight;
	public SpriteRenderer numbersRenderer;
	public Sprite[] numbers;
	public Transform door, mouseteinWrapper;

	public bool IsActiveSafeDoors { get; set; }
	
	public LocationController controller;

	private bool isActiveRedLamp;
	
	private void Start() {
		State = 4;
		IsActiveSafeDoors = false;
		Invoke("Mix", 2f);
	}

	public void Mix() {
		for (int i = 0; i < safes.Length; i++) {
			safes[i].ChangeSafeState(true, 0f);
		}

		// Random.Range with ints excludes the upper bound, so steps is 3 to 9 and numbers needs at
		// least ten sprites. Example: from State 4, three steps give 4→1→3→6, so safe 6 is
		// correct.
		int steps = Random.Range(3, 10);

		for (int i = 0; i < steps; i++) {
			NextState(State);
		}
		
		numbersRenderer.transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).SetDelay(0.5f).OnStart(delegate() {
			numbersRenderer.sprite = numbers[steps];
		});
		
		redLight.DOFade(0f, 0.2f).SetDelay(1.5f).OnStart(delegate() {
			AudioManager.Instance.PlaySound("Beep");
			greenLight.DOFade(1f, 0.2f).OnComplete(delegate() {
				IsActiveSafeDoors = true;
			});
		});
	}

	public void Light() {
		redLight.DOFade(1f, 0.2f).OnStart(delegate() {
			greenLight.DOFade(0f, 0.2f).OnComplete(delegate() {
				IsActiveSafeDoors = false;
			});
		});
	}
	
	public void OpenCorrectSafe() {
		// Assumes safes are ordered by id, with id k at index k-1.
		safes[State - 1].ChangeSafeState(true, 1f);
	}

	/// <summary>
	/// The cases form one cycle, 1→3→6→2→5→4→1, and any other value leaves State unchanged.
	/// </summary>
	private void NextState(int state) {
		switch (state) {
			case 1:
				State = 3;
				break;
			case 2:
				State = 5;
				break;
			case 3:
				State = 6;
				break;
			case 4:
				State = 1;
				break;
			case 5:
				State = 4;
				break;
			case 6:
				State = 2;
				break;
		}
	}

	public void DeactivateSafes() {
		for (int i = 0; i < safes.Length; i++) {
			safes[i].GetComponent<Collider2D>().enabled = false;
			safes[i].star.Complete();
		}
	}

	public void OpenDoor() {
		AudioManager.Instance.PlaySound("Unlock");
		door.DOShakeScale(0.3f, 0.1f, 10, 90, true);
		controller.CompleteLevel();
		door.GetComponent<SpriteRenderer>().DOFade(0, 0.8f).SetDelay(0.8f).OnStart(delegate() {
			for (int i = 0; i < door.childCount; i++) {
				var childRenderer = door.GetChild(i).GetComponent<SpriteRenderer>();

				if (childRenderer != null) {
					childRenderer.DOFade(0, 0.8f);
				}
			}
		});
	}
}
