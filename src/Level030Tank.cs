/*
 * Counts the mice added to the tank and stretches the tank taller with each one, completing the
 * level when the count reaches exactly ten.
 */
using UnityEngine;
using DG.Tweening;

public class Level030Tank : MonoBehaviour
{
    public Sprite spriteOnMove;
    public Transform door;
    public LocationController controller;

    private int mouseCount;

    public void AddedMouse()
    {
        mouseCount++;

        // The running scale tween is finished first, so each mouse adds 0.14 to the settled
        // height; two quick mice give +0.28.
        transform.DOKill(true);
        float targetY = transform.localScale.y + 0.14f;
        transform.DOScaleY(targetY, .3f).SetEase(Ease.InOutElastic);

        Check();
    }

    private void Check()
    {
        if (mouseCount == 10)
        {
            door.DOShakeScale(0.3f, 0.2f, 10, 90, true);
            AudioManager.Instance.PlaySound("Unlock");
            controller.CompleteLevel();
        }
    }
}
