/*
 * Links the Value base's callbacks to the signs. A completed value disables every sign's collider
 * and completes the level, while an incorrect value fades every sign's glow.
 */
using UnityEngine;

public class Level113Value : Value
{
    public Level113Sign[] signs;
    public LocationController controller;
    
    private void Start()
    {
        onComplete.AddAction(OnComplete);
        notCorrectValue.AddAction(OnNotCorrect);
    }

    private void OnComplete()
    {
        for (int i = 0; i < signs.Length; i++)
        {
            signs[i].HideGlow(true);
        }
        
        controller.CompleteLevel();
    }

    private void OnNotCorrect()
    {
        for (int i = 0; i < signs.Length; i++)
        {
            signs[i].HideGlow(false);
        }
    }
}
