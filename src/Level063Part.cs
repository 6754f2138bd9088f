/*
 * A one-time tappable part: a click plays a tap sound, completes its star, disables its collider
 * so it cannot be clicked again, and fires onClick before flying to its spot on the door.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level063Part : MonoBehaviour, IPointerClickHandler
{
	public SpriteRenderer partOnDoor;
	public EngineEvent onClick;
	public TutorialStar star;
	public Level063Door doorController;

	Collider2D collider;
	SpriteRenderer rend;

	void Awake()
	{
		onClick = new EngineEvent();
	}

	void Start()
	{
		collider = GetComponent<Collider2D>();
		rend = GetComponent<SpriteRenderer>();

		star.Show();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		AudioManager.Instance.PlaySound("Tap");
		star.Complete();
		collider.enabled = false;
		onClick.Execute();
		// CheckParts runs last, after the move, the door sprite's fade-in and this part's
		// fade-out, once this object is inactive.
		transform.DOMove(partOnDoor.transform.position, 0.5f).OnComplete(() => {
			partOnDoor.enabled = true;
			partOnDoor.DOFade(1f, 0.3f);
			rend.DOFade(0f, 0.4f).OnComplete(() => {
				gameObject.SetActive(false);
				doorController.CheckParts();
			});
		});
	}
}
