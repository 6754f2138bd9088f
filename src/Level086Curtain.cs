/*
 * A Drag piece that enables the Level086Button collider once the drag completes.
 */
using UnityEngine;

public class Level086Curtain : Drag
{
    public Collider2D button;

    public override void Start()
    {
        base.Start();
        onComplete.AddAction(OnComplete);
    }

    private void OnComplete()
    {
        button.enabled = true;
    }
}
