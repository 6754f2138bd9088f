/*
 * When the key entity is used, both stars complete, an unlock sound plays, the door shakes and the
 * level completes.
 */
using UnityEngine;
using DG.Tweening;

public class Level065Door : MonoBehaviour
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
			starDoor.Complete();
			starKey.Complete();
			AudioManager.Instance.PlaySound("Unlock");
			transform.DOShakeScale(0.2f, 0.2f);
			controller.CompleteLevel();
		});
	}
}
