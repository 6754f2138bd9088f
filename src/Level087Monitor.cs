/*
 * Runs a monitor that each click advances to the next picture, plus the door button that ends the
 * level. A click that lands on LINES while the doorway's gears are active shakes the monitor, then
 * fades the holder, and only then clears isComplete. Any other click sets it back. Dragging the
 * monitor left of x = -0.75 sets isComplete, snaps the monitor to -1.4 and enables the button
 * collider. The button's action slides the door and completes the level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level087Monitor : FreeDrag, IPointerClickHandler
{
	public Level087PicType picType;
	public Sprite[] icons;
	public SpriteRenderer pic;
	public SpriteRenderer holder;
	public Level087Doorway doorway; 
	public Collider2D button;
	public Transform door;
	public LocationController controller;
	
	private void Start()
	{
		isComplete = true;
		button.GetComponent<Level087Button>().action.AddAction(() => {
			AudioManager.Instance.PlaySound("DragWood");
			door.DOLocalMoveX(2.9f, 1);
			controller.CompleteLevel();
		});
		
		onDrag.AddAction(() => {
			if (transform.localPosition.x < -0.75f)
			{
				isComplete = true;
				button.enabled = true;
				transform.DOLocalMoveX(-1.4f, 0.5f);
				GetComponent<Collider2D>().enabled = false;
			}
		});
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		AudioManager.Instance.PlaySound("Beep");
		// Past the last icon index the type resets to UNLOCK, not to the next value. For example,
		// with four icons a click on index 3 gives UNLOCK. UNLOCK's integer value must be a valid
		// index into icons.
		if ((int)picType < icons.Length - 1)
		{
			picType = (Level087PicType)((int)picType + 1);
			pic.sprite = icons[(int)picType];
		}
		else
		{
			picType = Level087PicType.UNLOCK;
			pic.sprite = icons[(int)picType];
		}
		
		if (doorway.IsGearsActive && picType == Level087PicType.LINES && isComplete)
		{
			transform.DOKill(true);
			transform.DOShakeScale(0.1f, 0.1f, 10 ,90, true).OnComplete(() => {
				holder.DOFade(0, 0.2f).OnComplete(()=>{
					// isComplete is cleared only after the 0.1 s shake and the 0.2 s fade. A later
					// click that misses LINES sets it back to true.
					isComplete = false;
				});
			});
		}
		else 
		{
			isComplete = true;
		}
	}
}
