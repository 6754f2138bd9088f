/*
 * Completes the level when every sand clock is at its valid rotation. The loop stops at the first
 * wrong clock and completes only on reaching the last index, so an empty array never completes.
 */
using DG.Tweening;
using UnityEngine;

public class Level121ClockController : MonoBehaviour
{
    public Level121SandClock[] sandClocks;

    public bool IsComplete { get; private set; } = false;

    public LocationController controller;

    public void CheckClocks()
    {
        for (int i = 0; i < sandClocks.Length; i++)
        {
            if (!sandClocks[i].IsValidRotation()) break;
            if (i == sandClocks.Length - 1)
            {
                IsComplete = true;
                controller.CompleteLevel();
            }
        }
    }
}
