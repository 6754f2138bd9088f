/*
 * When the key is used on the lock, the lock shakes, fades and drops one unit locally, then the
 * level completes.
 */
using DG.Tweening;
using UnityEngine;

public class Level040Lock : MonoBehaviour {
	public Entity keyEntity;
	public LocationController controller;
	public TutorialStar starLock;
	
	private void Start() {
		starLock.Show();
		// Starting a key drag tints the key white over 0.2 seconds.
		keyEntity.onBeginDrag.AddAction(delegate {
			keyEntity.GetComponent<SpriteRenderer>().DOColor(Color.white, 0.2f);
		});
		keyEntity.onUse.AddAction(OnUse);
	}

	private void OnUse() {
		starLock.Complete();
		AudioManager.Instance.PlaySound("Unlock");
		transform.DOShakeScale(0.3f, 0.2f, 10, 90, true).OnComplete(delegate {
			GetComponent<SpriteRenderer>().DOFade(0f, 0.5f).SetDelay(0.2f).OnStart(delegate {
				// Vector2.down.y is -1. The move starts with the fade, after the shake and a
				// 0.2-second delay.
				transform.DOLocalMoveY(Vector2.down.y, 0.5f).OnComplete(delegate {
					controller.CompleteLevel();
				});
			});
		});
	}
}
