/*
 * Hooks the inherited Value events. A wrong entry dims and re-arms every button. A correct one
 * plays the unlock sound, shakes the door and finishes the level once the shake ends.
 */
using UnityEngine;
using DG.Tweening;

public class Level022ButtonController : Value
{
    #region PUBLIC_VARS

    public Level022Button[] buttons;
    public LocationController controller;
    public Transform door;

    #endregion PUBLIC_VARS

    #region UNITY_CALLS

    void Start()
    {
        notCorrectValue += NotCorrect;
        onComplete += OnComplete;
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    private void NotCorrect()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].HideButton();
        }
    }

    private void OnComplete()
    {
        AudioManager.Instance.PlaySound("Unlock");
        door.DOShakeScale(0.1f, 0.1f, 10, 90, true).OnComplete(() => 
        {
            controller.CompleteLevel();
        });
    }

    #endregion MY_METHODS
}
