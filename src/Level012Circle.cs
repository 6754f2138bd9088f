/*
 * A clickable ring that turns in 90-degree steps and carries the controller's current center part
 * with it. Each turn is refused while the controller reports movement or has no center part. When
 * a turn finishes, the controller checks the puzzle and then clears its moving flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level012Circle : MonoBehaviour, IPointerClickHandler
{
    public Level012CircleController circleController;
    public Transform circle;

    private int state = 0;

    public void OnPointerClick(PointerEventData eventData)
    {
        Rotate(0.5f);
    }

    /// <summary>
    /// The duration is a parameter so callers other than the click, which uses 0.5 s, can choose
    /// it.
    /// </summary>
    public void Rotate(float timeRotate)
    {
        if (circleController.IsMoving)
            return;

        var centerPart = circleController.GetCenterPart();
        if (centerPart == null)
            return;

        AudioManager.Instance.PlaySound("Tap");
        // Making the center part a child of this ring means the part rotates together with it.
        centerPart.parent = transform;

        // The z offsets layer the ring at -0.04 and the part and circle at -0.01 local, so they
        // draw in a fixed order.
        centerPart.transform.localPosition = new Vector3(
            centerPart.transform.localPosition.x,
            centerPart.transform.localPosition.y,
            -0.01f
            );

        transform.localPosition = new Vector3(
            transform.localPosition.x,
            transform.localPosition.y,
            -0.04f
            );


        circle.transform.localPosition = new Vector3(
            circle.transform.localPosition.x,
            circle.transform.localPosition.y,
            -0.01f
            );

        // state picks the next absolute angle: 0 gives 90, 1 gives 180, 2 gives 270 and 3 gives 0.
        // After four clicks the ring is back at 0 with state 0.
        switch (state)
        {
            case 0:
                transform.DORotate(new Vector3(0, 0, 90f), timeRotate).OnComplete(() =>
                {
                    OnCompleteRotate();
                });
                state++;
                break;
            case 1:
                transform.DORotate(new Vector3(0, 0, 180f), timeRotate).OnComplete(() =>
                {
                    OnCompleteRotate();
                });
                state++;
                break;
            case 2:
                transform.DORotate(new Vector3(0, 0, 270f), timeRotate).OnComplete(() =>
                {
                    OnCompleteRotate();
                });
                state++;
                break;
            case 3:
                transform.DORotate(new Vector3(0, 0, 0), timeRotate).OnComplete(() =>
                {
                    OnCompleteRotate();
                });
                state = 0;
                break;
        }
    }

    private void OnCompleteRotate()
    {
        // The puzzle is checked before IsMoving is cleared, so the check runs before another turn
        // can start.
        circleController.CheckPuzzle();
        circleController.IsMoving = false;
    }
}
