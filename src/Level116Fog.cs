/*
 * Finishing the fog drag stops the fog particles and arms its wisp; clicking that wisp reveals and
 * arms the final wisp.
 */
using UnityEngine;
using DG.Tweening;

public class Level116Fog : Drag
{
    public Level116Wisp fogWisp;
    public Level116Wisp lastWisp;
    public ParticleSystem fogParticles;
    public override void Start()
    {
        base.Start();

        onComplete.AddAction(
        delegate ()
        {
            fogWisp.ActivateWisp(true);

            fogParticles.Stop();
        });

        fogWisp.onClick.AddAction(
        delegate ()
        {
            lastWisp.star.Show();
            lastWisp.ShowWisp();
            lastWisp.ActivateWisp(true);
        });
    }
}
