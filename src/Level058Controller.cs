/*
 * Opens the totems once every dreamcatcher is active. Each dreamcatcher calls Check after its
 * animation, and IsComplete stops the finale from running again.
 */
using UnityEngine;
using DG.Tweening;


public class Level058Controller : MonoBehaviour
{
    public Level058Dreamcatcher[] dreamcatchers;
    public Transform leftTotem;
    public Transform rightTotem;
    public LocationController controller;

    public bool IsComplete { private set; get; }

    public void Check()
    {
        if (!IsComplete)
        {
            // Stops at the first inactive dreamcatcher, so the finale runs only when index
            // Length-1 is reached. With three items, all three must pass. An empty array never
            // completes.
            for (int a = 0; a < dreamcatchers.Length; a++)
            {
                if (!dreamcatchers[a].IsActive())
                    break;

                if (a == dreamcatchers.Length - 1)
                {
                    IsComplete = true;
                    AudioManager.Instance.PlaySound("DragWood");
                    leftTotem.DOMoveX(transform.position.x - 1.5f, 1f).SetEase(Ease.InOutExpo);
                    // Totems slide 1.5 units either side of this object's x. The level completes
                    // only when the right totem's tween ends.
                    rightTotem.DOMoveX(transform.position.x + 1.5f, 1f).SetEase(Ease.InOutExpo).OnComplete(() =>
                    {
                        controller.CompleteLevel();
                    });
                }
            }
        }
    }
}
