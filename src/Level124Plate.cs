/*
 * Reports to the level controller when every apple is complete. It breaks at the first incomplete
 * apple, so an empty array never completes. It also tells apples whether another one is active but
 * not yet finished.
 */
using DG.Tweening;
using UnityEngine;

public class Level124Plate : MonoBehaviour
{
    public Level124Apple[] apples;

    public LocationController controller;

    public void CheckApples()
    {
        for (int i = 0; i < apples.Length; i++)
        {
            if (!apples[i].IsComplete) break;
            if (i == apples.Length - 1)
            {
                controller.CompleteLevel();
            }
        }
    }

    public bool IsBusy()
    {
        for (int i = 0; i < apples.Length; i++)
        {
            if (apples[i].IsActive && !apples[i].IsComplete)
            {
                return true;
            }
        }

        return false;
    }
}
