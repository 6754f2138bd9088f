/*
 * A grid cell that holds its color state, column and row, and a disabled flag; ChangeColor sets
 * the tint and fades it to the given alpha.
 */
using UnityEngine;
using DG.Tweening;

public class Level069Cell : MonoBehaviour
{

	public bool isDisabled;

	SpriteRenderer rend;

	void Start()
	{
		this.State = Level069ColorState.WHITE;
		rend = GetComponent<SpriteRenderer>();
	}

	public void ChangeColor(Color color, float alpha)
	{
		rend.color = color;
		rend.DOFade(alpha, 0.5f);
	}

	public int column { get; set; }

	public int row { get; set; }

	public Level069ColorState State { get; set; }
}
