/*
 * Reveals the lever. The first drag of the lever entity completes its hint. Using the entity fades
 * the lever in and enables its collider, which is what lets Level008Lever receive clicks.
 */
using UnityEngine;
using DG.Tweening;

public class Level008Box : MonoBehaviour
{
    public Entity leverEntity;
    public SpriteRenderer lever;
    public TutorialStar starLeverEntity;
    public TutorialStar starBox;

    void Start()
    {
        starBox.Show();
        starLeverEntity.Show();

        leverEntity.onBeginDrag += () => starLeverEntity.Complete();

        leverEntity.onUse += () =>
            {
                AudioManager.Instance.PlaySound("Tap");

                lever.DOFade(1f, 0.5f);
                lever.GetComponent<Collider2D>().enabled = true;
                enabled = false;
            };
    }
}
