/*
 * A drag target that turns off its collider once the inherited drag completes.
 */
using UnityEngine;
using DG.Tweening;

public class Level032Bush : Drag
{
    public override void Start()
    {
        base.Start();

        onComplete += () => {
            GetComponent<Collider2D>().enabled = false;
        };
    }
}
