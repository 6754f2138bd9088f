/*
 * A three-step pot puzzle. Using the tongs on the oven makes the pot draggable. The finished drag
 * drops the pot and makes it the hammer's target. The hammer then breaks the pot and reveals the
 * key. While the tongs or hammer are dragged, their shadows and stars hide, and they return on
 * reset.
 */
using UnityEngine;
using DG.Tweening;

public class Level065Pot : Drag
{
	public Entity tongsEntity;
	public Entity hammerEntity;
	public SpriteRenderer key;
	public SpriteRenderer brokenPot;
	public SpriteRenderer tongsOnOven;
	public SpriteRenderer tongsShadow;
	public SpriteRenderer hammerShadow;
	public TutorialStar starPot;
	public TutorialStar starTongs;
	public TutorialStar starHammer;
	public TutorialStar starKey;

	SpriteRenderer rend;
	Collider2D collider;

	public override void Start()
	{
		rend = GetComponent<SpriteRenderer>();
		collider = GetComponent<Collider2D>();

		base.Start();

		// Starts true; only OnUseTongs clears it, together with enabling the collider.
		complete = true;
		tongsEntity.onBeginDrag.AddAction(() => { tongsShadow.DOFade(0f, 0.2f); starTongs.Complete(); });
		tongsEntity.onReset.AddAction(() => { tongsShadow.DOFade(1f, 0.3f); starTongs.Show(); });
		tongsEntity.onUse.AddAction(OnUseTongs);
		hammerEntity.onBeginDrag.AddAction(() => { hammerShadow.DOFade(0f, 0.2f); starHammer.Complete(); });
		hammerEntity.onReset.AddAction(() => { hammerShadow.DOFade(1f, 0.3f); starHammer.Show(); });
		hammerEntity.onUse.AddAction(OnUseHammer);
		onComplete.AddAction(OnDragComplete);
		starPot.Show();
		starTongs.Show();
		starHammer.Show();
	}
	//tongs
	void OnUseTongs()
	{
		tongsOnOven.transform.DOLocalMoveX(1.35f, 0.2f).SetDelay(0.2f);
		tongsOnOven.DOFade(1f, 0.3f).OnComplete(() =>
		{
			collider.enabled = true;
			complete = false;
		});
	}
	//hammer
	void OnUseHammer()
	{
		starPot.Complete();
		// Records the key's current position as its entity start position before the key is
		// revealed.
		key.GetComponent<Entity>().startPosition = key.transform.position;
		AudioManager.Instance.PlaySound("Blow");
		rend.DOFade(0f, 0.5f);
		brokenPot.DOFade(1f, 0.4f);
		// The key's collider is enabled and its star shown only after its fade-in ends.
		key.DOFade(1f, 0.4f).OnComplete(() => { key.GetComponent<Collider2D>().enabled = true; starKey.Show(); });
		AudioManager.Instance.PlaySound("Glass");
	}

	void OnDragComplete()
	{
		tongsOnOven.DOFade(0f, 0.3f);
		transform.DOLocalMoveY(-2.1f, 0.5f).SetEase(Ease.InExpo)
				.OnComplete(() => 
		{
			PlaySound();
			// The pot becomes the hammer's target only after it has landed.
			hammerEntity.obj= transform;
		});
	}

	private void PlaySound()
	{
		AudioManager.Instance.PlaySound("HitWood");
		VibrateManager.Instance.Vibrate(0.2F, 100L);
	}
}
