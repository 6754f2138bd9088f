/*
 * Completes the level when the key Entity is used on the door, playing an unlock sound, finishing
 * both tutorial stars and shaking the door.
 */
using UnityEngine;
using DG.Tweening;

public class Level053Door : MonoBehaviour {

	public Entity keyEntity;
	public LocationController controller;
	public TutorialStar starLock;
	public TutorialStar starKey;

	void Start () {
		keyEntity.onUse.AddAction ( OnUse );
		starLock.Show ();
	}

	private void OnUse () {
		AudioManager.Instance.PlaySound ( "Unlock" );
		starKey.Complete ();
		starLock.Complete ();
		transform.DOShakeScale ( 0.2f, 0.1f, 10, 90f, true );
		controller.CompleteLevel ();
	}
}
