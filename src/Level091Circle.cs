/*
 * Fades in the element for each of three slots when that slot's entity is used. On the third use
 * it plays a sound, tints all elements and completes the star. Each fade's end asks the circles
 * controller to check all circles.
 */
using UnityEngine;
using DG.Tweening;

public class Level091Circle : MonoBehaviour 
{
	public Entity[] entityElements;
	public SpriteRenderer[] elements;
	public TutorialStar star;
	public Level091CirclesContoller circleController;
	private int activeElements;
	
	private void Start()
	{
		
		// Only slots 0–2 are wired, so entityElements needs at least three entries.
		entityElements[0].onUse.AddAction(()=>{
			ShowElement(0);
		});
		
		entityElements[1].onUse.AddAction(()=>{
			ShowElement(1);
		});
		
		entityElements[2].onUse.AddAction(()=>{
			ShowElement(2);
		});
		
		star.Show();
	}
	
	public bool IsActive()
	{
		// activeElements counts uses, not distinct slots, so a slot used twice counts twice toward
		// three.
		if (activeElements == 3)
		{
			return true;
		}
		return false;
	}
	
	private void ShowElement(int elementId)
	{
		// The check runs 0.3 s later, when the fade ends. By then this use is already counted.
		elements[elementId].DOFade(1, 0.3f).OnComplete(()=>{
			circleController.CheckCircles();
		});
		elements[elementId].transform.DOShakeScale(0.2f, 0.1f, 10 ,90, true).SetDelay(0.15f);
		activeElements++;
		if (IsActive())
		{	
			AudioManager.Instance.PlaySound("Magic");			
			for (int i = 0; i < elements.Length; i++)
			{
				elements[i].DOColor(new Color32(200, 255, 0, 255), 0.5f);
			}
			star.Complete();
		}
		else 
		{
			AudioManager.Instance.PlaySound("Spell");            
		}
	}
}
