/*
 * When the base Value completes, sets IsComplete, which the compass buttons check before passing
 * values, and completes the level.
 */
using UnityEngine;

public class Level071CompassController : Value
{
    public LocationController controller;
    public bool IsComplete { get; private set; }
    private void Start()
    {
        onComplete.AddAction(OnComplete);
    }

    void OnComplete()
    {
        IsComplete = true;
        controller.CompleteLevel();
    }
}
