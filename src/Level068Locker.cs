/*
 * After each tap, the locker checks every lock part. When all are in their valid state, it marks
 * itself complete. After 0.4 s it plays the unlock sound, hides the parts and completes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level068Locker : MonoBehaviour
{
	public Level068LockPart[] parts;
	public LocationController controller;

	public bool IsComplete { get; private set; }

	public void CheckLock()
	{
		for(int i = 0; i < parts.Length; i++)
		{
			if(!parts[i].IsValidState())
			{
				break;
			}
			else if(i == parts.Length - 1)
			{
				IsComplete = true;
				Invoke("OpenDoor", 0.4f);
			}
		}
	}

	void OpenDoor()
	{
		AudioManager.Instance.PlaySound("Unlock");
		transform.DOShakeScale(0.2f, 0.2f);
		for(int i = 0; i < parts.Length; i++)
		{
			parts[i].HidePart();
		}
		controller.CompleteLevel();
	}
}
