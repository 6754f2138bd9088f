/*
 * Runs the horse step of the puzzle. Dragging the hammer fades its shadow out and clears the
 * hammer hint, and a reset fades the shadow back in. Using the hammer on the horse shakes it,
 * swaps the whole horse for a broken one and then reveals the wheels.
 */
using UnityEngine;
using DG.Tweening;

public class Level027Horse : MonoBehaviour
{
    public Entity hammerEntity;
    public SpriteRenderer hammerShadow;
    public SpriteRenderer wheels;
    public SpriteRenderer brokenHorse;
    public SpriteRenderer horse;
    public Level027Throne throne;

    public TutorialStar starHorse;
    public TutorialStar starHammer;
    public TutorialStar starWheel;

    private void Start()
    {
        starHorse.Show();
        starHammer.Show();

        hammerEntity.minDistance = 1f;

        hammerEntity.onBeginDrag.AddAction(() => {
            hammerShadow.DOFade(0f, 0.2f);
            starHammer.Complete();
        });
        hammerEntity.onReset.AddAction(() => {
            hammerShadow.DOFade(1f, 0.1f);
        });
        hammerEntity.onUse.AddAction(OnUse);
    }

    private void OnUse()
    {
        starHorse.Complete();
        starWheel.Show();

        AudioManager.Instance.PlaySound("Blow");

        // The fades wait for the shake to finish, so the horse is swapped only after the hit
        // animation.
        transform.DOShakeScale(0.2f, 0.2f, 10, 90, true).OnComplete(() => {
            horse.DOFade(0f, 0.4f);
            brokenHorse.DOFade(1, 0.5f);

            wheels.DOFade(1, 0.5f).OnComplete(() => {
                // The wheels' collider is switched on only after their fade ends, so they cannot
                // be picked up while still invisible.
                wheels.GetComponent<Collider2D>().enabled = true;
                this.enabled = false;
            });
        });
    }
}
