/*
 * A door with three picture stages. Each time every dial matches its value for the current step,
 * one picture collapses, the next one expands and step advances. A full match at step 3 completes
 * every dial's star, then scales the door and slides it away before completing the level.
 */
using DG.Tweening;
using UnityEngine;

public class Level100Door : MonoBehaviour {

	public Transform pic_1;
	public Transform pic_2;
	public Transform pic1_1;
	public Transform pic1_2;
	public Transform pic2_1;
	public Transform pic2_2;
	public Transform pic3_1;
	public Transform pic3_2;

	public Level100Controller[] controllers;
	public LocationController controller;

	public bool IsComplete { get; private set; }
	public int step { get; private set; }

	void Start()
	{
		step = 0;
	}

	void ChangePic(){
		// For example, a match at step 0 collapses pic_1, expands pic1_2 and sets step to 1. At
		// step 3 or above nothing changes here.
		if (step < 3) {
			if (step == 0) {
				pic_1.DOScaleY (0, 0.2f).OnComplete (() => {
					pic1_2.DOScaleY (1, 0.2f);
				});
			} else if(step == 1) {
				pic1_1.DOScaleY (0, 0.2f).OnComplete (() => {
					pic2_2.DOScaleY (1, 0.2f);
				});
			} else if(step == 2) {
				pic2_1.DOScaleY (0, 0.2f).OnComplete (() => {
					pic3_2.DOScaleY (1, 0.2f);
				});
			}
			step++;
		}
	}

	public void CheckPoints(){
		// The last index is reached only if every dial before it is valid, so one wrong dial stops
		// the check.
		for (int i = 0; i < controllers.Length; i++) {
			if (!controllers [i].IsValidValue ()) {
				break;
			} else {
				if (i == controllers.Length -1) {
					if (step < 3) {
						AudioManager.Instance.PlaySound ("Leaves");
						ChangePic ();	
					} else {
						// IsComplete makes every dial ignore further clicks.
						IsComplete = true;
						AudioManager.Instance.PlaySound ("Tap");
						CompleteLevel ();
					}
				}
			}
		}
	}

	void CompleteLevel(){
		for (int i = 0; i < controllers.Length; i++) {
			controllers [i].star.Complete ();
		}
		transform.DOScale (1.2f, 0.2f).OnComplete (() => {
			AudioManager.Instance.PlaySound ("Wind");
			transform.DOLocalMoveX (-5, 0.5f).OnComplete (() => {
				controller.CompleteLevel ();
			});
		});
	}
}
