/*
 * Wires up the cloth stage: using the knife on the cloth tears it away, and using the key plays
 * the unlock effect and completes the level. Starting a drag on the key, saw or knife entity
 * completes that entity's tutorial star.
 */
using UnityEngine;
using DG.Tweening;

public class Level076Cloth : MonoBehaviour
{
	public Entity knifeEntity;
	public Entity sawEntity;
	public Entity keyEntity;
	public Transform saw;
	public Transform door;
	public LocationController controller;
	public SpriteRenderer cloth;
	public TutorialStar starCloth;
	public TutorialStar starKey;
	public TutorialStar starDoor;
	public TutorialStar starSawEntity;
	public TutorialStar starKnifeEntity;
	public TutorialStar starSaw;

	Collider2D collider;

	void Start ()
	{
		collider = GetComponent<Collider2D> ();
		knifeEntity.minDistance = 2.5f;
		knifeEntity.onUse.AddAction(OnUseKnife);
		keyEntity.onBeginDrag.AddAction (delegate { starKey.Complete (); });
		sawEntity.onBeginDrag.AddAction (delegate { starSawEntity.Complete (); });
		knifeEntity.onBeginDrag.AddAction (delegate { starKnifeEntity.Complete (); });
		keyEntity.onUse.AddAction (delegate
		{
			starDoor.Complete ();
			AudioManager.Instance.PlaySound ("Unlock");
			door.DOShakeScale (0.2f, 0.1f, 10, 90);
			controller.CompleteLevel ();
		});

		starCloth.Show ();
		starDoor.Show ();
		starSawEntity.Show ();
		starKnifeEntity.Show ();
	}

	void OnUseKnife()
	{
		starSaw.Show ();
		starCloth.Complete ();
		AudioManager.Instance.PlaySound ("CottonRip");
		cloth.DOFade (0, 0.3f).SetDelay (0.1f);
		cloth.transform.DOScaleY (1.2f, 0.1f).OnComplete (delegate
		{
			cloth.transform.DOScaleY (0.1f, 0.2f);
		});
		// The saw transform is handed to sawEntity only once the cloth has been cut.
		sawEntity.obj = saw;
		// Turning off the collider and the component stops any further interaction with the torn
		// cloth.
		collider.enabled = false;
		enabled = false;
	}
}
