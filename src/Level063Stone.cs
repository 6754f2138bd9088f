/*
 * A draggable stone whose completed drag enables the part's collider.
 */
using UnityEngine;
using DG.Tweening;

public class Level063Stone : Drag
{
	public Collider2D part;

	public override void Start()
	{
		base.Start();

		onComplete.AddAction(OnCompleteDrag);
	}

	void OnCompleteDrag()
	{
		part.enabled = true;
	}
}
