/*
 * Treats a cell's first child as its item and reports a match only when that item is the assigned
 * validItem; an empty cell never matches. HideCell fades validItem, wherever it sits, and disables
 * this component.
 */
using UnityEngine;
using DG.Tweening;

public class Level092Cell : MonoBehaviour 
{
	public Transform validItem;

	public Transform GetItem()
	{
		if (transform.childCount > 0)
		{
			return transform.GetChild(0);
		}
		return null;
	}
	
	public bool IsValidItem()
	{
		Transform item = GetItem();
		
		if (item != null && item.Equals(validItem))
		{
			return true;
		}
		
		return false;
	}	
	
	public void HideCell()
	{
		validItem.GetComponent<SpriteRenderer>().DOFade(0, 0.8f);
		this.enabled = false;
	}
}
