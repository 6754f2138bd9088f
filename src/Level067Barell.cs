/*
 * A barrel puzzle. Using the cover and then the chop on the barrel shows them on it, and the
 * chop's use hands control to the shake controller. The drag stays inactive until the shake
 * controller calls Activate, and finishing the drag enables the key's collider.
 */
using UnityEngine;
using DG.Tweening;

public class Level067Barell : Drag
{
	public Entity coverEntity;
	public Entity chopEntity;
	public Entity keyEntity;
	public SpriteRenderer power;
	public SpriteRenderer cover;
	public SpriteRenderer chop;
	public SpriteRenderer crowKey;
	public SpriteRenderer key;
	public SpriteRenderer crow;
	public Level067ShakeBarell shakeController;
	public TutorialStar starCover;
	public TutorialStar starChop;
	public TutorialStar starBarellCover;
	public TutorialStar starBarellChop;

	public override void Start()
	{
		base.Start();
		coverEntity.minDistance = 1f;
		coverEntity.onUse.AddAction(OnUseCover);
		chopEntity.onUse.AddAction(OnUseChop);
		// Stays true until Activate, called by the shake controller, clears it.
		complete = true;
		starCover.Show();
		starChop.Show();
		starBarellCover.Show();
		onComplete.AddAction(() => {
			key.GetComponent<Collider2D>().enabled = true;
		});
	}

	public void Activate()
	{
		complete = false;
	}

	void OnUseCover()
	{
		starCover.Complete();
		starBarellCover.Complete();
		starBarellChop.Show();
		AudioManager.Instance.PlaySound("HitWood");
		cover.DOFade(1f, 0.2f);
		cover.transform.DOShakeScale(0.2f, 0.1f).SetDelay(0.1f);
		// The chop entity gets its target only after the cover is used, which keeps the two steps
		// in order.
		chopEntity.obj = chop.transform;
	}

	void OnUseChop()
	{
		starChop.Complete();
		starBarellChop.Complete();
		AudioManager.Instance.PlaySound("HitWood");
		chop.DOFade(1f, 0.2f);
		chop.transform.DOShakeScale(0.2f, 0.1f).SetDelay(0.1f).OnComplete(() => {
			shakeController.Activate();
		});
	}
}
