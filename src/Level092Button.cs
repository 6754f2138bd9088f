/*
 * Each click rotates the items one cell forward, moves each toward its new cell's centre, and asks
 * the puzzle controller to check the cells. Clicks are ignored once the controller is complete.
 * HideButton fades the button, completes its star and disables its collider and this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level092Button : MonoBehaviour, IPointerClickHandler
{
	public Level092PuzzleController controller;
	public TutorialStar star;

	public Level092Cell[] cells = new Level092Cell[4];
	private SpriteRenderer rend;
	private Collider2D collider;
	
	private void Start()
	{
		rend = GetComponent<SpriteRenderer>();
		collider = GetComponent<Collider2D>();
		star.Show();
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (!controller.IsComplete)
		{
			AudioManager.Instance.PlaySound("Tap");
			ChangeItems();
			controller.CheckCells();
		}
	}
	
	public void ChangeItems()
	{
		// Each item moves to the next cell and the last wraps to the first: A B C D becomes D A B
		// C. The appended item goes after each cell's own child, so GetItem still returns the old
		// one. Every cell must hold an item.
		cells[0].GetItem().parent = cells[1].transform;
		cells[1].GetItem().parent = cells[2].transform;
		cells[2].GetItem().parent = cells[3].transform;
		cells[3].GetItem().parent = cells[0].transform;
		
		for (int i = 0; i < cells.Length; i++)
		{
			// A move still running is finished first, so quick clicks don't leave overlapping
			// tweens.
			cells[i].GetItem().DOKill(true);
			cells[i].GetItem().DOLocalMove(Vector3.zero, 0.2f);			
		}
	}
	
	public void HideButton()
	{
		rend.DOFade(0, 0.8f);
		star.Complete();
		collider.enabled = false;
		this.enabled = false;
	}
}
