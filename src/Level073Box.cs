using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Two-way slide box whose slides enter a binary code: left adds "0" and right adds "1" to
/// Level073Value, which sets isValid. Tapping opens the door: an invalid code shows the bunny and
/// clears the entered value, a valid one completes the level; tapping an open door closes it.
/// </summary>
public class Level073Box : Slide
{
    public SpriteRenderer frameBox;
    public SpriteRenderer box;
    public SpriteRenderer closedDoor;
    public SpriteRenderer openedDoor;
    public SpriteRenderer bunny;
    public Level073Value valueController;
    public Sprite exitBoxSprite;
    public Sprite leftFrame;
    public Sprite rightFrame;
    public LocationController controller;
    public TutorialStar star;

    public bool isValid { get; set; }

    private bool isSlide;
    private bool isOpen;

    private void Start()
    {
        onLeftSlide.AddAction(OnLeftSlide);
        onRightSlide.AddAction(OnRightSlide);
        onClick.AddAction(OnClick);
        star.Show();
    }

    void OnLeftSlide()
    {
        // Slides are ignored while the door is open or once the code is valid, so the value cannot
        // change after it matches.
        if (!isOpen && !isValid)
        {
            frameBox.sprite = leftFrame;
            isSlide = true;
            Slide(true);
            valueController.PutValue("0");
        }
    }

    void OnRightSlide()
    {
        if (!isOpen && !isValid)
        {
            frameBox.sprite = rightFrame;
            isSlide = true;
            Slide(false);
            valueController.PutValue("1");
        }
    }

    void OnClick()
    {
        // isSlide stays true until the frame flash ends, about 0.5 s, so taps are ignored during
        // it.
        if (!isSlide)
        {
            if (!isOpen)
            {
                isOpen = true;
                openedDoor.DOFade(1, 0.5f);
                closedDoor.DOFade(0, 0.6f);
                if (!isValid)
                {
                    AudioManager.Instance.PlaySound("Error");
                    bunny.DOFade(1, 0.5f);
                    valueController.ClearCurrentValue();
                }
                else
                {
                    star.Complete();
                    AudioManager.Instance.PlaySound("Spell");
                    bunny.DOFade(0, 0.01f);
                    box.sprite = exitBoxSprite;
                    // Collider and component are both disabled so the solved box ignores further
                    // input.
                    GetComponent<Collider2D>().enabled = false;
                    controller.CompleteLevel();
                    enabled = false;
                }
            }
            else
            {
                AudioManager.Instance.PlaySound("Tap");
                openedDoor.DOFade(0, 0.5f);
                closedDoor.DOFade(1, 0.6f).OnComplete(() => 
                {
                    // isOpen is cleared only when the 0.6 s close fade ends, so until then slides
                    // stay ignored and another tap re-runs the close.
                    isOpen = false;
                });
                bunny.DOFade(0, 0.5f);
            }
        }
    }

    private void Slide(bool onLeft)
    {
        if (onLeft)
            frameBox.sprite = leftFrame;
        else
            frameBox.sprite = rightFrame;

        // Flashes the frame in over 0.2 s and out over 0.3 s, then clears isSlide.
        frameBox.DOFade(1, 0.2f).OnComplete(() =>
        {
            frameBox.DOFade(0, 0.3f).OnComplete(() =>
            {
                isSlide = false;
            });
        });
    }
}
