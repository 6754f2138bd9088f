/*
 * Completes the level once every circle reports three elements. It then slides each element listed
 * in deactiveElements outward.
 */
using UnityEngine;
using DG.Tweening;

public class Level091CirclesContoller : MonoBehaviour
{
	public Level091Circle[] circles;
	public Transform[] deactiveElements;
	public LocationController controller;
	
	
	public void CheckCircles()
	{
		// The first inactive circle stops the scan; with no circles, Complete is never reached.
		for (int i = 0; i < circles.Length; i++)
		{
			if (!circles[i].IsActive())
			{
				break;
			}
			
			if (i == circles.Length - 1)
			{
				Complete();
			}
		}
	}
	
	private void Complete()
	{
		for (int i = 0; i < deactiveElements.Length; i++)
		{
			// Elements right of centre go to x = 3; the others, including one at exactly 0, go to
			// -3.
			if (deactiveElements[i].transform.localPosition.x > 0)
			{
				deactiveElements[i].DOLocalMoveX(3, 0.5f);
			}
			else 
			{
				deactiveElements[i].DOLocalMoveX(-3, 0.5f);
			}
		}
		controller.CompleteLevel();
	}
}
