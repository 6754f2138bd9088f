/*
 * A toggle button in one line of a code puzzle. A tap counts only while the level is unfinished,
 * and only if no button in its line is pressed or this is the pressed one. So each line holds at
 * most one pressed button. Every tap that counts flips the state and has the controller recheck
 * all lines.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level082Button : MonoBehaviour, IPointerClickHandler
{
    public TutorialStar star;
    public Level082Line line;
    public Level082TypeOfButton typeOfButton;

    public bool IsPressed { get; private set; }

    private SpriteRenderer rend;

    void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        star.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
            // IsComplete is set by the controller, which blocks input once the code is solved.
            if (!line.levelController.IsComplete)
            {
            if (!line.IsPressed())
            {
                ClickOnButton();
            }
            else if (line.GetButton().Equals(this))
            {
                ClickOnButton();
            }
        }
    }

    void ClickOnButton()
    {
        // Stops any running fade, so the new fade target wins.
        rend.DOKill();
        AudioManager.Instance.PlaySound("AxeHit");
       
        if (!IsPressed)
        {
            ChangeButtonState(true);
        }
        else
        {
            ChangeButtonState(false) ;
        }

        line.levelController.CheckLines();
    }

    /// <summary>
    /// Pressed shows the sprite at alpha 0.3 and released fades it to 0. Both states pulse to scale
    /// 1.2 and back.
    /// </summary>
    public void ChangeButtonState(bool isShow)
    {
        if (isShow)
        {
            IsPressed = true;
            transform.DOScale(1.2f, .1f).OnComplete(() =>
            {
                transform.DOScale(1f, .1f);
            });
            rend.DOFade(.3f, .3f);
        }
        else
        {
            IsPressed = false;
            transform.DOScale(1.2f, .1f).OnComplete(() =>
            {
                transform.DOScale(1f, .1f);
            });
            rend.DOFade(0f, .3f);
        }
    }

 
}
