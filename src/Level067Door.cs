/*
 * When the key entity is used, both stars complete, an unlock sound plays, the door shakes and the
 * level completes.
 */
using UnityEngine;
using DG.Tweening;

public class Level067Door : MonoBehaviour
{
	public Entity keyEntity;
	public LocationController controller;
	public TutorialStar starDoor;
	public TutorialStar starKey;
	
	void Start()
	{
		starDoor.Show();
		keyEntity.onUse.AddAction(() =>
		{
			starKey.Complete();
			starDoor.Complete();
			AudioManager.Instance.PlaySound("Unlock");
			transform.DOShakeScale(0.1f, 0.2f);
			controller.CompleteLevel();
		});
	}
}
