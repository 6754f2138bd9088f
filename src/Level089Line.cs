/*
 * Moves letters along a row of cells on each slide. Vertical slides rotate the four letters within
 * this line. Horizontal slides rotate cells 0–2 together with enemyLine's cell 1, which both lines
 * share. After every move both lines are checked. When both match, the letters and the door fade,
 * both colliders are disabled and the level completes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level089Line : Slide
{
	public Level089Cell[] cells;
	public string validValue;
	public LocationController controller;
	public SpriteRenderer door;
	public TutorialStar star;
	public Level089Line enemyLine;

	private void Start()
	{
		onTopSlide.AddAction(()=>{
			VerticalSlide(true);
		});
		
		onDownSlide.AddAction(()=>{
			VerticalSlide(false);
		});
		
		onRightSlide.AddAction(()=>{
			HorisontalSlide(true);
		});
		
		onLeftSlide.AddAction(()=>{
			HorisontalSlide(false);
		});
		
		star.Show();
	}
	
	private void VerticalSlide(bool isTop)
	{
		if (isTop)
		{
			// Each letter moves one cell toward index 0, and cell 0's letter wraps to 3: A B C D
			// becomes B C D A. The order works because a reparented letter is appended after the
			// receiving cell's own letter, so GetLetter there still returns the old one. The fixed
			// indices mean four cells are expected.
			cells[3].GetLetter().transform.parent = cells[2].transform;
			cells[2].GetLetter().transform.parent = cells[1].transform;
			cells[1].GetLetter().transform.parent = cells[0].transform;
			cells[0].GetLetter().transform.parent = cells[3].transform;
		}
		else 
		{
			cells[0].GetLetter().transform.parent = cells[1].transform;
			cells[1].GetLetter().transform.parent = cells[2].transform;
			cells[2].GetLetter().transform.parent = cells[3].transform;
			cells[3].GetLetter().transform.parent = cells[0].transform;
		}
		
		// Changing parent keeps the world position, so local positions are zeroed to place each
		// letter in its new cell.
		for (int i = 0 ; i < cells.Length; i++)
		{
			cells[i].GetLetter().transform.localPosition = Vector3.zero;
		}
		CheckLines();
	}
	
	private void HorisontalSlide(bool isRight)
	{
		if (isRight)
		{
			// The shared enemy cell acts as the fourth slot: enemy X with A B C becomes X A B, and
			// C goes to the enemy cell. Left runs the same cycle backward.
			enemyLine.cells[1].GetLetter().transform.parent = cells[0].transform;
			cells[0].GetLetter().transform.parent = cells[1].transform;
			cells[1].GetLetter().transform.parent = cells[2].transform;
			cells[2].GetLetter().transform.parent = enemyLine.cells[1].transform;			
		}
		else 
		{
			enemyLine.cells[1].GetLetter().transform.parent = cells[2].transform;	
			cells[2].GetLetter().transform.parent = cells[1].transform;
			cells[1].GetLetter().transform.parent = cells[0].transform;
			cells[0].GetLetter().transform.parent = enemyLine.cells[1].transform;
		}
		
		for (int i = 0 ; i < cells.Length; i++)
		{
			cells[i].GetLetter().transform.localPosition = Vector3.zero;
		}
		
		// The shared enemy cell is not in this line's cells, so its letter is placed separately.
		enemyLine.cells[1].GetLetter().transform.localPosition = Vector3.zero;
		CheckLines();
	}
	
	public bool IsValidLine()
	{
		// True only when every letter matches the character of validValue at its index. The first
		// mismatch breaks out, and an empty cells array returns false. validValue needs at least
		// cells.Length characters.
		for (int i =0; i < cells.Length; i++)
		{
			if (cells[i].GetLetter().GetComponent<Level089Letter>().value != validValue.Substring(i, 1))
			{
				break;
			}
			
			if (i == cells.Length - 1)
			{
				return true;
			}
		}
		return false;
	}	
	
	public void CheckLines()
	{
		// Both lines are checked because a horizontal move changes the shared cell, which can make
		// or break the other line.
		if (IsValidLine() && enemyLine.IsValidLine())
		{
			star.Complete();
			enemyLine.star.Complete();
			for (int i = 0; i < cells.Length; i++)
			{
				cells[i].GetLetter().DOFade(0, 0.8f);
			}
			
			for (int i = 0; i < enemyLine.cells.Length; i ++)
			{
				enemyLine.cells[i].GetLetter().DOFade(0, 0.8f);
			}
			
			door.DOFade(0, 0.9f);
			
			GetComponent<Collider2D>().enabled = false;
			enemyLine.GetComponent<Collider2D>().enabled = false;
			
			controller.CompleteLevel();
		}
	}
}
