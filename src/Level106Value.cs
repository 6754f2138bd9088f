/*
 * Replays the button sequence at start and after each wrong entry. On a correct entry it completes
 * every button star, shakes the door and completes the level. IsActive blocks button clicks during
 * replays and stays set after success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level106Value : Value
{
    public bool IsActive { get; private set; }
    
    public Level106Button[] buttons;

    public LocationController controller;
    public Transform door;

    private void Start()
    {
        ShowPass();
        notCorrectValue.AddAction(()=> 
        {
            ShowPass();
        });
        onComplete.AddAction(() => 
        {
            IsActive = true;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].star.Complete();
            }
            door.DOShakeScale(0.1f, 0.1f).SetDelay(0.5f).OnStart(()=>
            {
                AudioManager.Instance.PlaySound("Unlock");
            }).OnComplete(()=> 
            {
                controller.CompleteLevel();
            });
        });
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].star.Show();
        }
    }

    /// <summary>
    /// Waits one second, then flashes each button in array order half a second apart. With four
    /// buttons, for example, input unlocks about 2.5 s after the replay starts.
    /// </summary>
    IEnumerator ShowPassword()
    {
        IsActive = true;
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].ChangeColor();
            yield return new WaitForSeconds(0.5f);
        }
        IsActive = false;
    }

    public void ShowPass()
    {
        StartCoroutine(ShowPassword());
    }
}
