/*
 * Opens the door when both figures report active. Each figure calls CheckFigures after its own
 * fade, and the door opens on whichever check finds both set.
 */
using UnityEngine;
using DG.Tweening;

public class Level105Door : MonoBehaviour
{
    public Level105DoorFigure circleFigure;
    public Level105DoorFigure triangleFigure;

    public LocationController controller;

    public void CheckFigures()
    {
        if(circleFigure.IsActive && triangleFigure.IsActive)
        {
            AudioManager.Instance.PlaySound("Unlock");
            transform.DOShakeScale(0.2f, 0.2f).OnComplete(() =>
            {
                controller.CompleteLevel();
                // After the level completes, the circle waits 1 s and then fades out together with
                // the triangle, which starts in its OnStart.
                circleFigure.GetComponent<SpriteRenderer>().DOFade(0f, 0.8f).SetDelay(1f).OnStart(() =>
                {
                    triangleFigure.GetComponent<SpriteRenderer>().DOFade(0f, 0.8f);
                });
            });
        }
    }
}
