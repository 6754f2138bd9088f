/*
 * A vertical slider, one for the sun and one for the moon. Its drag is clamped between local y 2
 * and 3.3, and a second light part mirrors it. Pulling it near either end toggles day and night
 * through the time controller. isUse tracks an active drag, and isAciteLightPart locks the slider
 * while the snap animation runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level079SlideButton : FreeDrag
{
    public Transform secondLightPart;
    public Level079TimeController timeController;
    public bool isSun;
    public TutorialStar star;

    /// <summary>
    /// Both borders are set in Start, to 3.3 and 2.
    /// </summary>
    float topBorder;
    float bottomBorder;

    bool isUse;
    bool isAciteLightPart = true;

    void Start()
    {
        star.Show();
        topBorder = 3.3f;
        bottomBorder = 2f;

        onDrag.AddAction(OnDragLight);

        onBeginDrag.AddAction(() =>
        {
            isUse = true;
            star.Complete();
        });

        onEndDrag.AddAction(() =>
        {
            isUse = false;
        });
    }

    void OnDragLight()
    {
        if(isAciteLightPart)
        {
            if(transform.localPosition.y < bottomBorder)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, bottomBorder, transform.localPosition.z);
            } else if(transform.localPosition.y > topBorder)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, topBorder, transform.localPosition.z);
            }
            // Mirror rule: the second part's y is top + bottom − y. At y 2 it sits at 3.3, and at
            // y 3.3 it sits at 2.
            secondLightPart.localPosition = new Vector3(secondLightPart.localPosition.x, -transform.localPosition.y+(topBorder+ bottomBorder), secondLightPart.localPosition.z);

            // Near the bottom (below 2.4) the slider toggles only when isDay differs from isSun.
            // For example, the sun button pulled down at night switches to day.
            if (transform.localPosition.y < bottomBorder + .4f&& timeController.isDay != isSun && isUse)
            {
                // Clearing both flags ends this drag's control and ignores drag input until the
                // 0.5 s snap finishes and the callback turns it back on.
                isAciteLightPart = isUse = false;
                transform.DOLocalMoveY(bottomBorder, .5f);
                secondLightPart.DOLocalMoveY(topBorder, .5f).OnComplete(() => { isAciteLightPart = true; });
                timeController.ChangeDayNigth();
            }
            else if (transform.localPosition.y > topBorder - .4f && timeController.isDay == isSun && isUse)
            {
                // Near the top (above 2.9) it toggles only when isDay equals isSun. For example,
                // the sun button pulled up by day switches to night.
                isAciteLightPart = isUse = false;
                transform.DOLocalMoveY(topBorder, .5f);
                secondLightPart.DOLocalMoveY(bottomBorder, .5f).OnComplete(() => { isAciteLightPart = true; });
                timeController.ChangeDayNigth();
            }
           

        }
    }
}
