/*
 * Finishing the stone drag arms its wisp; clicking that wisp reveals the fog's wisp and enables
 * the fog collider so the next drag can start.
 */
using UnityEngine;

public class Level116Stone : Drag
{
    public Level116Wisp stoneWisp;
    public Level116Wisp fogWisp;
    public Collider2D fog;

    public override void Start()
    {
        base.Start();

        onComplete.AddAction(
        delegate()
        {
            stoneWisp.ActivateWisp(true);
        });

        stoneWisp.onClick.AddAction(
        delegate()
        {
            fogWisp.star.Show();
            fogWisp.ShowWisp();

            fog.enabled = true;
        });
    }
}
