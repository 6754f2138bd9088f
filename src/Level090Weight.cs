/*
 * Each click turns the weight one step and cycles the value of the column currently chosen on the
 * controller through 0 to 4. It writes the value into the controller's value array and shows its
 * number. When the rotation ends, the controller runs its check.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public  class Level090Weight : MonoBehaviour, IPointerClickHandler
{
	public Level090Controller frameController;
	public SpriteRenderer numberOfWeight;
	private int angle;
	
	[HideInInspector]
	public int currentValue
	{
		get;
		set;
	}
	
	/// <summary>
	/// Values wrap from 4 back to 0, matching the five heights Level090Dot draws.
	/// </summary>
	private int maxValue = 4;
	
	private void Start()
	{
		// currentValue starts at 2 and is reloaded from the array only when SetValue runs, so
		// until then the first click here gives 3.
		currentValue = 2;
		// 288° equals -72°, a fifth of a turn per click for the five values.
		angle = 288;
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		transform.DOKill(true);
		AudioManager.Instance.PlaySound("AxeHit");
		float z= transform.eulerAngles.z + angle;
		transform.DORotate(new Vector3(0, 0, z), 0.3f).SetDelay(0.1f).OnComplete(() => {
			frameController.CheckValues();
		});
		
		transform.DOShakeScale(0.2f, 0.1f, 10 ,90, true);
		
		if (currentValue < maxValue)
		{
			currentValue++;
		}
		else
		{
			currentValue = 0;
		}
		numberOfWeight.sprite = frameController.numbers[currentValue];
		frameController.value[frameController.currentHorisontalStep] = currentValue;
	}
	
	public void SetValue()
	{
		// The controller calls this after changing column, so the weight shows and keeps editing
		// that column's stored value.
		currentValue = frameController.value[frameController.currentHorisontalStep];
		numberOfWeight.sprite = frameController.numbers[currentValue];
	}
}
