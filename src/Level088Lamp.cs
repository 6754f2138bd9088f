/*
 * Turns a lamp on at most once: IsActive guards every later call, so repeats play no sound.
 */
using UnityEngine;
using DG.Tweening;

public class Level088Lamp : MonoBehaviour
{
	public SpriteRenderer onLamp;
	public SpriteRenderer offLamp;
	
	public bool IsActive
	{ 
		get; 
		private set;
	}
	
	public void AciveLamp()
	{
		if (!IsActive)
		{
			IsActive = true;
			AudioManager.Instance.PlaySound("Beep");
			offLamp.DOFade(0, 0.3f);
			onLamp.DOFade(1, 0.2f);
		}
	}
}
