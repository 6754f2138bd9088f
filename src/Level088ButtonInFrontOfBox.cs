using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level088ButtonInFrontOfBox : MonoBehaviour, IPointerClickHandler
{
	public SpriteRenderer lampOn;
	public SpriteRenderer lampOff;
	public TutorialStar star;
	
	/// <summary>
	/// Holds 0 or 1 instead of bool so it compares directly with a digit of
	/// Level088RedButton.validValues.
	/// </summary>
	public int IsActive
	{ 
		get;
		private set;
	}
	
	private void Start()
	{
		star.Show();
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		star.Complete();
		AudioManager.Instance.PlaySound("Tap");
		if (IsActive == 0)
		{
			ActiveButton(true);
		}
		else
		{
			ActiveButton(false);
		}
	}
	
	public void ActiveButton(bool active)
	{
		// DOKill(true) finishes a running shake, so quick taps do not stack tweens and the scale
		// is back at its base before the next shake.
		transform.DOKill(true);
		
		if (active)
		{
			IsActive = 1;
			transform.DOShakeScale(0.1f, 0.1f, 10 ,90, true).OnComplete(()=>{
				lampOn.DOFade(1,0.2f);
				lampOff.DOFade(0,0.3f);
			});
		}
		else
		{
			IsActive = 0;
			transform.DOShakeScale(0.1f, 0.1f, 10 ,90, true).OnComplete(()=>{
				lampOn.DOFade(0,0.3f);	
				lampOff.DOFade(1,0.2f);	
			});
		}
	}
}
