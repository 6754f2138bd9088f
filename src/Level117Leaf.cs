/*
 * Finishing the leaf drag enables the needle's collider.
 */
using UnityEngine;

public class Level117Leaf : Drag
{
    public Collider2D needle;

    public override void Start()
    {
        base.Start();

        onComplete.AddAction(delegate()
        {
            needle.enabled = true;
        });
    }
}
