/*
 * A lock dial with three states cycled by tapping (0→1→2→0), shown as a y scale of 1, 0.6 or 0.2.
 * Each tap asks the locker to check all parts, and taps are ignored once the locker is complete.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level068LockPart : MonoBehaviour, IPointerClickHandler
{
	public Level068Locker lockerController;
	public TutorialStar star;
	public int validState;

	int state;
	Collider2D collider;
	SpriteRenderer rend;

	void Start()
	{
		collider = GetComponent<Collider2D>();
		rend = GetComponent<SpriteRenderer>();
		
		star.Show();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(!lockerController.IsComplete)
		{
			if(state >= 2)
			{
				state = 0;
			}
			else
			{
				state++;
			}
			ChangeState(state);
			AudioManager.Instance.PlaySound("Tap");
			lockerController.CheckLock();
		}
	}

	public void ChangeState(int state)
	{
		// DOKill(true) jumps any running scale tween to its end before the new one starts, so fast
		// taps do not stack tweens.
		transform.DOKill(true);
		switch(state)
		{
			case 0: transform.DOScaleY(1f, 0.3f).SetEase(Ease.InOutExpo);
				break;
			case 1: transform.DOScaleY(0.6f, 0.3f).SetEase(Ease.InOutExpo);
				break;
			case 2: transform.DOScaleY(0.2f, 0.3f).SetEase(Ease.InOutExpo);
				break;
		}
	}

	public bool IsValidState()
	{
		if(state == validState)
		{
			return true;
		}
		return false;
	}

	public void HidePart()
	{
		star.Complete();
		collider.enabled = false;
		rend.DOFade(0f, 0.8f).SetDelay(1f);
	}
}
