/*
 * A click plays the full level ending. It completes the star, fades this button and disables its
 * collider so it can't start the sequence twice. Then the ground doors open, the box drops only
 * after the right door finishes, and the doors close partway. CompleteLevel is called only when
 * the right door's closing tween ends, about 2.5 s after the click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level088ButtonInBox : MonoBehaviour, IPointerClickHandler
{
	public Transform leftDoorOnGround;
	public Transform rightDoorOnGround;
	public Transform box;
	public LocationController controller;
	public TutorialStar star;
	private SpriteRenderer rend;
	
	private void Start()
	{
		rend = GetComponent<SpriteRenderer>();
		star.Show();
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		star.Complete();
		AudioManager.Instance.PlaySound("Beep");
		rend.DOFade(0, 0.3f);
		GetComponent<Collider2D>().enabled = false;
		
		AudioManager.Instance.PlaySound("OpeningShutters");
		leftDoorOnGround.DOLocalMoveX(-2.1f, 0.8f).SetEase(Ease.InExpo);
		rightDoorOnGround.DOLocalMoveX(2.1f, 0.8f).SetEase(Ease.InExpo).OnComplete(() => {
			box.DOLocalMoveY(-4.5f, 1).SetEase(Ease.InExpo).SetDelay(0.2f).OnComplete(() => {
				AudioManager.Instance.PlaySound("OpeningShutters");		
				leftDoorOnGround.DOLocalMoveX(-0.65f, 0.5f).SetEase(Ease.InExpo);
				rightDoorOnGround.DOLocalMoveX(0.67f, 0.5f).SetEase(Ease.InExpo).OnComplete(() => {
					controller.CompleteLevel();
				});		
			});
		});
	}
}
