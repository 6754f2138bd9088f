/*
 * Using the coffee on the lock completes both hints, fades the lock out and shakes the door.
 */
using DG.Tweening;
using UnityEngine;

public class Level038Lock : MonoBehaviour {
	public Entity coffeeEntity;
	public Transform door;
	public LocationController controller;
	public TutorialStar starLock, starCoffee;
	
	private SpriteRenderer lockRenderer;
    
	private void Start() {
		starLock.Show();
		lockRenderer = GetComponent<SpriteRenderer>();
		coffeeEntity.onUse.AddAction(OnUse);
	}

	private void OnUse() {
		starLock.Complete();
		starCoffee.Complete();
		AudioManager.Instance.PlaySound("Steam");
		lockRenderer.DOFade(0f, 0.7f).OnComplete(delegate() {
			door.DOShakeScale(0.2f, 0.1f, 10, 90, true);
		});
		
		// The 0.2-second shake ends before the 0.7-second fade, so the level completes while the
		// lock is still fading.
		lockRenderer.transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).OnComplete(delegate() {
			controller.CompleteLevel();
		});
		this.enabled = false;
	}
}
