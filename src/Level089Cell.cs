/*
 * Returns the sprite of the cell's first child, which is the letter it holds; the cell must have a
 * child.
 */
using UnityEngine;

public class Level089Cell : MonoBehaviour
{
	public SpriteRenderer GetLetter()
	{
		return transform.GetChild(0).GetComponent<SpriteRenderer>();
	}
}
