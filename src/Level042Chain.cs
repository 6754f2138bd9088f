/*
 * A claw-machine hook that carries a key. MoveChain shifts it within borders,
 * ChangeStateHoldMechanism toggles the grab hooks open and closed, and RotateChain punches its
 * rotation. Opening while holding the key drops it. A drop near the right border ends the puzzle
 * and makes the key draggable.
 */
using DG.Tweening;
using UnityEngine;

public class Level042Chain : MonoBehaviour {
	public float leftBorder, rightBorder, topBorder, bottomBorder;
	public Transform leftGrabHook, rightGrabHook, holdMechanism, key, playingMashine;
	public bool isComplete { get; private set; }
	public TutorialStar starBtn;

	private bool isOpen;
	private float shelf = 5.1f;

	private void Start() {
		starBtn.Show();
	}

	public void MoveChain(float x, float y) {
		if (!isComplete) {
			float posX, posY;
			posX = transform.localPosition.x + x;
			posY = transform.localPosition.y + y;
			// Out-of-range moves are dropped, not clamped. The strip within 0.3 of the right
			// border can only be reached above the shelf height of 5.1.
			if (posX < rightBorder && posX > leftBorder && posY < topBorder && posY > bottomBorder) {
				if (!(posY < shelf && posX > rightBorder - 0.3f)) {
					transform.localPosition = new Vector3(posX, posY, transform.localPosition.z);
				}
			}
		}
	}

	public void ChangeStateHoldMechanism() {
		if (!isComplete) {
			starBtn.Complete();
			AudioManager.Instance.PlaySound("Beep");
			leftGrabHook.DOKill();
			rightGrabHook.DOKill();
			if (!isOpen) {
				isOpen = true;
				leftGrabHook.DORotate(new Vector3(0f, 0f, -10f), 0.5f);
				rightGrabHook.DORotate(new Vector3(0f, 0f, 10f), 0.5f);
				// Opening while holding the key hands it to the machine. A drop at x below
				// rightBorder - 0.2 lands inside the machine; otherwise the key moves to (-0.33,
				// 1.4) and becomes a usable item.
				if (key.parent == holdMechanism) {
					key.parent = playingMashine;
					if (transform.localPosition.x < rightBorder - 0.2f) {
						key.DOLocalMoveY(-0.25f, 0.5f).OnComplete(delegate {
							AudioManager.Instance.PlaySound("AxeHit");
						});
					} else {
						// Set before the tween so that later calls are ignored at once.
						isComplete = true;
						key.DOLocalMove(new Vector3(-0.33f, 1.4f, key.transform.localPosition.z), 0.5f).OnComplete(delegate {
							AudioManager.Instance.PlaySound("AxeHit");
							key.GetComponent<Entity>().startPosition = new Vector3(-0.33f, 1.4f, key.transform.localPosition.z);
							key.GetComponent<Collider2D>().enabled = true;
							transform.DOLocalMoveY(topBorder, 0.5f);
							this.enabled = false;
						});
					}
				}
			} else {
				isOpen = false;
				leftGrabHook.DORotate(new Vector3(0f, 0f, 10f), 0.5f);
				rightGrabHook.DORotate(new Vector3(0f, 0f, -10f), 0.5f).OnComplete(delegate {
					// Closing grabs the key only if the hook ends within 0.1 world units of it,
					// then centers the key in the mechanism.
					if (Vector2.Distance(holdMechanism.position, key.position) < 0.1f) {
						key.parent = holdMechanism;
						key.DOLocalMove(Vector3.zero, 0.2f);
					}
				});
			}
		}
	}

	public void RotateChain(float power, float duration) {
		transform.DOPunchRotation(new Vector3(0f, 0f, power), duration, 10, 1f);
	}
}
