/*
 * Runs a dial that each click turns one step to choose which of the six columns the weight edits.
 * It shows that column's number and has the weight load the column's value. When each rotation
 * finishes, CheckValues compares value with validValue. On a full match it disables input, stops
 * the particles, raises the screen and opens the doors before the level completes. The value array
 * is shared: the weight writes it and the dot reads it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level090Controller : MonoBehaviour, IPointerClickHandler
{
	public Level090Weight weight;
	public SpriteRenderer numberOfFrame;
	public Transform screen;
	public Transform leftDoor;
	public Transform rightDoor;
	public ParticleSystem[] particles;
	public LocationController controller;
	public Sprite[] numbers;
	public int[] value = new int[6];
	public int[] validValue = new int[6];	
	private int angle;

	public bool IsComplete 
	{
		get;
		set;
	}
	
	public int currentHorisontalStep 
	{
		get;
		set;
	}
	
	private void Start()
	{
		currentHorisontalStep = 0;
		// Integer maths: with six values, 360 - 360 / 6 = 300. Adding 300° per click turns the
		// dial back by 60°, one sixth of a turn.
		angle = 360 - 360 / value.Length;
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		// Finishing the previous rotation first makes eulerAngles read its end angle. Its
		// OnComplete check also runs then.
		transform.DOKill(true);
		AudioManager.Instance.PlaySound("AxeHit");
		float z= transform.eulerAngles.z + angle;
		transform.DORotate(new Vector3(0, 0, z), 0.3f).SetDelay(0.1f).OnComplete(() => {
			CheckValues();
		});
		
		transform.DOShakeScale(0.2f, 0.1f, 10 ,90, true);
		
		// The column cycles 0 to 5 and then wraps to 0. numbers needs a sprite for every column
		// index.
		if (currentHorisontalStep < value.Length - 1)
		{
			currentHorisontalStep++;
		}
		else
		{
			currentHorisontalStep = 0;
		}
		numberOfFrame.sprite = numbers[currentHorisontalStep];
		// This comes after the column change, so the weight reads the newly selected column.
		weight.SetValue();
	}
	
	public void CheckValues()
	{
		// A check still pending from a tap before the win finds IsComplete set and does nothing.
		for (int i = 0; i < validValue.Length && !IsComplete; i++)
		{
			// The first mismatch stops the check, so only a match in all six columns reaches the
			// last index.
			if (value[i] != validValue[i])
			{			
				break;
			}
			
			if (i == validValue.Length - 1)
			{
				GetComponent<Collider2D>().enabled = false;
				weight.GetComponent<Collider2D>().enabled = false;
				IsComplete = true;
				for (int j = 0; j < particles.Length; j++)
				{
					particles[j].Stop();
				}
				AudioManager.Instance.PlaySound("Magic");		
				screen.transform.DOLocalMoveY(5, 1).SetDelay(0.3f).OnComplete(() => {
					leftDoor.DOLocalMoveX(-2, 0.5f).OnStart(() => {
						AudioManager.Instance.PlaySound("OpeningShutters");
					});
					rightDoor.DOLocalMoveX(2, 0.5f).OnComplete(() => {
						controller.CompleteLevel();
					});
				});
			}
		}
	}
}
