/*
 * A glass filled by using an item on it. It completes its star, fades and shakes its sprite, then
 * asks the controller to check all glasses.
 */
using UnityEngine;
using DG.Tweening;

public class Level045Glass : MonoBehaviour
{
    public Entity item;
    public SpriteRenderer sprite;
    public Level045Controller controller;
    public TutorialStar star;
    bool isComplete;

	void Start ()
    {
        star.Show();
        item.onUse.AddAction(OnUse);
	}

    void OnUse()
    {
        star.Complete();
        AudioManager.Instance.PlaySound("Tap");
        sprite.DOFade(1f, 0.5f);
        sprite.transform.DOShakeScale(0.2f, 0.1f, 10, 90f).SetDelay(0.3f);
        // The flag is set before CheckGlasses, so this glass already counts as complete during
        // that check.
        isComplete = true;
        controller.CheckGlasses();
    }

    public bool IsComplete()
    {
        if (isComplete)
            return true;
        return false;
    }
}
