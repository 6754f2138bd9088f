/*
 * One door part that the player drags into place. Using its entity marks the part complete and
 * fades it in. After the fade, the part asks the shared controller to test whether every part is
 * done.
 */
using UnityEngine;
using DG.Tweening;

public class Level006Part : MonoBehaviour
{
    public Entity partEntity;
    public Level006PartController partController;
    public TutorialStar star;

    public bool IsComplete { get; private set; }

    void Start()
    {
        star.Show();

        partEntity.onBeginDrag += () => star.Complete();

        partEntity.onUse += () =>
            {
                // The flag is set before the fade starts, so it is already true when CheckParts
                // runs from OnComplete.
                IsComplete = true;

                AudioManager.Instance.PlaySound("Tap");

                GetComponent<SpriteRenderer>().DOFade(1f, 0.3f).OnComplete(() =>
                    {
                        partController.CheckParts();
                    });
            };
    }
}
