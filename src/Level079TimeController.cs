/*
 * Holds the day/night state and animates the switch. Each ChangeDayNigth call cross-fades the
 * paired night and day sprites and the night background, and changes the sun's tint and the door's
 * x position. isDay starts true and flips only when the background fade ends, so a slider that
 * reads it during the transition still sees the old value. Complete flags both slide buttons.
 */
using DG.Tweening;
using UnityEngine;

public class Level079TimeController : MonoBehaviour
{
    public SpriteRenderer[] nightParts;
    public SpriteRenderer[] dayParts;
    public SpriteRenderer nightBg;
    public SpriteRenderer sun;
    public Transform door;

    public Level079SlideButton leftBtn;
    public Level079SlideButton rightBtn;

    public bool isDay { get; set; }
	
	void Start ()
    {
        isDay = true;
	}

    public void ChangeDayNigth()
    {
        AudioManager.Instance.PlaySound("Spell");
        if (isDay)
        {
            // The loop indexes dayParts with nightParts' length, so the arrays are paired one to
            // one and dayParts must be at least as long.
            for (int i = 0; i < nightParts.Length; i++)
            {
                // DOKill(true) completes any running tween first, so a quick second toggle starts
                // from the finished end state.
                nightParts[i].DOKill(true);
                nightParts[i].DOFade(1f, 0.4f);
                dayParts[i].DOKill(true);
                dayParts[i].DOFade(0f, 0.5f);
            }
            nightBg.DOKill(true);
            // isDay flips after the 0.4 s fade, not right away.
            nightBg.DOFade(1f, 0.4f).OnComplete(() =>
            {
                isDay = false;
            });

            sun.DOKill(true);
            sun.DOColor(new Color(.3f,.3f,.6f), 0.4f);
  
            door.DOKill(true);
            // The door slides to local x −3.5 at night and back to 0 by day.
            door.DOLocalMoveX(-3.5f, .4f);
        }
        else
        {
            for (int i = 0; i < nightParts.Length; i++)
            {
                dayParts[i].DOKill(true);
                dayParts[i].DOFade(1f, 0.4f);
                nightParts[i].DOKill(true);
                nightParts[i].DOFade(0f, 0.5f);
            }
            nightBg.DOKill(true);
            nightBg.DOFade(0f, 0.4f).OnComplete(() =>
            {
                isDay = true;
            });

            sun.DOKill(true);
            sun.DOColor(Color.white, 0.4f);

            door.DOKill(true);
            door.DOLocalMoveX(0f, .4f);
        }
    }

    public void Complete()
    {
        leftBtn.isComplete = true;
        rightBtn.isComplete = true;
    }
}
