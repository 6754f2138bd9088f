/*
 * When the jar is used, its stars complete, and after a 0.5 s delay and a 0.5 s fade the floor jar
 * appears. Its collider and star follow. Using the floor jar completes that star.
 */
using UnityEngine;
using DG.Tweening;

public class Level117Water : MonoBehaviour
{
    public Entity jar;
    public Entity jarOnFloor;
    public TutorialStar starWater;
    public TutorialStar starJarWithWater;
    public TutorialStar starJarOnFireplace;

	void Start()
    {
        jar.onUse.AddAction(
        delegate()
        {
            starJarOnFireplace.Complete();
            starWater.Complete();

            AudioManager.Instance.PlaySound("Water");
            jarOnFloor.GetComponent<SpriteRenderer>().DOFade(1, 0.5f).SetDelay(0.5f).OnStart(
            delegate()
            {
                AudioManager.Instance.PlaySound("HitWood");
            }).OnComplete(
            delegate()
            {
                jarOnFloor.GetComponent<Collider2D>().enabled = true;

                starJarWithWater.Show();
            });
        });

        jarOnFloor.onUse.AddAction(
        delegate()
        {
            starJarWithWater.Complete();
        });

        starWater.Show();
        starJarOnFireplace.Show();
	}
}
