/*
 * Completes the puzzle when every button holds its valid state. It then slides away and completes
 * the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level046ButtonController : MonoBehaviour
{
    public Sprite[] sprites;
    public Level046Button[] buttons;
    public LocationController controller;
    public bool isComplete;

    public void CheckButtons ()
    {
		for (int i = 0; i < buttons.Length; i++)
        {
            // Breaks at the first invalid button; the else branch is reached only at the last
            // index when all buttons are valid.
            if (!buttons[i].IsValid())
                break;
            else if(i == buttons.Length - 1)
            {
                // Set before the 1 s slide, so buttons stop responding while it moves to local x
                // −4.
                isComplete = true;
                transform.DOLocalMoveX(-4f, 1f).SetEase(Ease.InExpo).OnComplete(() => 
                {
                    controller.CompleteLevel();
                });
            }
        }
	}
}
