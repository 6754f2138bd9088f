/*
 * Represents one grid cell whose first child is its item; it remembers the item it started with
 * and can tween that item back into itself on reset.
 */
using UnityEngine;
using DG.Tweening;

public class Level050Cell : MonoBehaviour {

	public int column;
	public int row;
	public bool finishCell;

	private Level050Item startItem;

	void Start () {
		if ( transform.childCount > 0 ) {
			// Cached at start so Reset can bring this item back after it has moved to another
			// cell.
			startItem = transform.GetChild ( 0 ).GetComponent<Level050Item> ();
		}
	}

	public Level050Item GetItem () {
		if ( transform.childCount > 0 ) {
			Level050Item item = transform.GetChild ( 0 ).GetComponent<Level050Item> ();
			if ( item != null ) {
				return item;
			}
		}
		return null;
	}

	public void Reset () {
		if ( startItem != null ) {
			startItem.transform.parent = transform;
			startItem.transform.DOLocalMove ( Vector3.zero, 0.5f );
		}
	}
}
