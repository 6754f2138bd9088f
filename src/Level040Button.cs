/*
 * A direction arrow that slides the candy along a row or column. It does nothing while the candy
 * is still moving.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level040Button : MonoBehaviour, IPointerClickHandler {
	public enum Direction {
		LEFT,
		TOP,
		RIGHT,
		BOTTOM
	}

	public Direction direction;
	public Level040Candy candy;
	public TutorialStar star;
	
	private void Start() {
		star.Show();
	}

	public void OnPointerClick(PointerEventData eventData) {
		// The hint and tap sound fire on every click, even when the candy is busy.
		star.Complete();
		AudioManager.Instance.PlaySound("Tap");
		
		if (!candy.isActive) {
			switch (direction) {
				case Direction.LEFT:
					candy.MoveCandy(-1, 0);
					break;
				case Direction.TOP:
					// Rows grow downward, so TOP moves to the previous row.
					candy.MoveCandy(0, -1);
					break;
				case Direction.RIGHT:
					candy.MoveCandy(1, 0);
					break;
				case Direction.BOTTOM:
					candy.MoveCandy(0, 1);
					break;
			}
		}
	}
}
