/*
 * A dial combination lock turned by dragging, where drag deltas rotate the wheel and its z angle
 * maps to one of eight sectors. Each sector change is checked against the next digit of validValue
 * and the turn direction required in validDirection. Matches are added to currentValue. When it
 * equals validValue, the wheel locks, rotates to 175 degrees and the door opens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level039Wheel : MonoBehaviour, IBeginDragHandler, IDragHandler {
	public string validValue;
	public Transform arrow, door;
	public LocationController controller;
	public TutorialStar star;

	private string currentValue;
	/// <summary>
	/// One character per step: '1' means the sector number must have just risen, '0' that it fell.
	/// validValue must be no longer than these four characters, since both strings are indexed by
	/// step.
	/// </summary>
	private string validDirection = "0101";
	
	private float startAngle;
	private int value;
	private int step;

	private int direct;
	private int preValue;

	private bool isComplete;
	
	private void Start() {
		star.Show();
	}

	public void OnBeginDrag(PointerEventData eventData) {
		if (!isComplete) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(eventData.position);
			// Vector2.Angle is unsigned (0 to 180), so the sign comes from whether the pointer is
			// above the center. This matches the Atan2 range used in OnDrag.
			float angle = Vector2.Angle(Vector2.right, pos - transform.position);
			if (transform.position.y < pos.y)
				startAngle = angle;
			else
				startAngle = -angle;
		}
	}

	public void OnDrag(PointerEventData eventData) {
		if (!isComplete) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(eventData.position);
			float angle = Mathf.Atan2(pos.y - transform.position.y, pos.x - transform.position.x) * 180f / Mathf.PI;
			float delta = angle - startAngle;
			// When the pointer crosses the negative x axis, Atan2 jumps between 180 and -180 and
			// delta is about ±360, which leaves the orientation unchanged.
			transform.eulerAngles = new Vector3(0f, 0f, transform.eulerAngles.z + delta);

			startAngle = angle;

			int newValue = GetValue();

			if (!value.Equals(newValue)) {
				if (step < validValue.Length) {
					AudioManager.Instance.PlaySound("Tap");
					value = newValue;
					
					if (value > preValue) {
						direct = 1;
					} else if (value < preValue) {
						direct = 0;
					}

					// Moving between sectors 7 and 0 continues the turn: 7→0 counts as rising and
					// 0→7 as falling.
					if (value == 0 && preValue == 7) {
						direct = 1;
					} else if (value == 7 && preValue == 0) {
						direct = 0;
					}
					
					preValue = value;

					// Example with validValue "52": step 0 accepts sector 5 reached while falling
					// (6→5), and step 1 accepts sector 2 reached while rising (1→2). Moves that
					// don't match are ignored and never reset progress.
					if (direct.ToString().Equals(validDirection.Substring(step, 1))) {
						if (value.ToString().Equals(validValue.Substring(step, 1))) {
							AudioManager.Instance.PlaySound("Beep");
							step++;
							preValue = value;
							PutValue(value.ToString());
						}
					}
				}
			}
		}
	}

	private int GetValue() {
		// The sectors are uneven, and z from 0 to 22 or above 338 gives 0.
		if (transform.eulerAngles.z > 22 && transform.eulerAngles.z <= 68) {
			return 1;
		}
		
		if (transform.eulerAngles.z > 68 && transform.eulerAngles.z <= 107) {
			return 2;
		}
		
		if (transform.eulerAngles.z > 107 && transform.eulerAngles.z <= 155) {
			return 3;
		}
		
		if (transform.eulerAngles.z > 155 && transform.eulerAngles.z <= 200) {
			return 4;
		}
		
		if (transform.eulerAngles.z > 200 && transform.eulerAngles.z <= 250) {
			return 5;
		}
		
		if (transform.eulerAngles.z > 250 && transform.eulerAngles.z <= 290) {
			return 6;
		}
		
		if (transform.eulerAngles.z > 290 && transform.eulerAngles.z <= 338) {
			return 7;
		}

		return 0;
	}

	private void PutValue(string value) {
		currentValue += value;
		arrow.DOShakeScale(0.3f, 0.3f, 10, 90, true);

		if (validValue.Equals(currentValue)) {
			star.Complete();
			isComplete = true;
			GetComponent<Collider2D>().enabled = false;
			transform.DORotate(new Vector3(0, 0, 175), 0.5f).OnComplete(delegate() {
				door.DOShakeScale(0.3f, 0.2f, 10, 90, true).SetDelay(0.2f).OnComplete(delegate() {
					controller.CompleteLevel();
				});
				AudioManager.Instance.PlaySound("Unlock");
			});
			this.enabled = false;
		}
	}
}
