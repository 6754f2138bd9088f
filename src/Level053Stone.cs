/*
 * A stone that takes a colour and reports whether the last colour it received matches its valid
 * one; Reset tints it white but leaves the stored colour unchanged.
 */
using UnityEngine;
using DG.Tweening;

public class Level053Stone : MonoBehaviour {

	public Color32 validColor;
	private Color32 currentColor;
	private SpriteRenderer rend;

	void Start () {
		rend = GetComponent<SpriteRenderer> ();
	}

	public void AddColor ( Color32 color ) {
		currentColor = color;
		rend.DOColor ( color, 0.3f );
	}

	public void Reset () {
		rend.DOColor ( Color.white, 0.3f );
	}

	public bool IsValidColor () {
		if ( currentColor.Equals ( validColor ) ) {
			return true;
		}
		return false;
	}
}
