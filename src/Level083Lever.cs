/*
 * Turns a draggable lever by pointer angle and, when a drag ends, snaps it onto the first enabled
 * button found near mainGear. OnDrag keeps the lever within fixed angle ranges, which narrow
 * further when the Level083MovingButton in slot 2 reports isClosed. OnEndDrag clears every
 * button's isUsed, tweens the lever to that button's angle and marks the button used once the
 * tween finishes. All three handlers do nothing once the referenced Level083Valve reports
 * isCompleteLevel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level083Lever : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Level083Button[] buttons;
    public Transform mainGear;
    public Level083Valve value;
    public TutorialStar starLever;
    /// <summary>
    /// Unsigned angle in degrees (0 to 180) between world right and the pointer, kept from the last
    /// drag event and read again in OnEndDrag.
    /// </summary>
    private float angle;
    private Vector3 mousePosition;

    private void Start()
    {
        starLever.Show();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!value.isCompleteLevel)
        {
            AudioManager.Instance.PlaySound("Tap");
            starLever.Complete();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!value.isCompleteLevel)
        {
            mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            angle = Vector2.Angle(Vector2.right, mousePosition - transform.position);

            // Unity reports eulerAngles.z in 0–360, so rotation only follows the pointer while the
            // lever sits in 270–360 or 0–90. The angle's sign comes from whether the pointer is
            // above the pivot: pointer up-left at angle 135 gives 315, and pointer straight below
            // gives 90.
            if (transform.eulerAngles.z <= 90 ||
                transform.eulerAngles.z >= 270)
            {
                transform.eulerAngles = new Vector3(0, 0, transform.position.y < mousePosition.y ? angle + 180 : -angle + 180);

                // Results between 90 and 180 clamp to 90, and results between 180 and 270 clamp to
                // 270; exactly 180 passes both checks unchanged.
                if (transform.eulerAngles.z > 90)
                    if (transform.eulerAngles.z < 180)
                        transform.eulerAngles = new Vector3(0, 0, 90);

                if (transform.eulerAngles.z < 270)
                    if (transform.eulerAngles.z > 180)
                        transform.eulerAngles = new Vector3(0, 0, 270);

                // When slot 2 is closed the lower half is barred too, so the 315 from above
                // becomes 0, leaving only 0–90.
                if (buttons[2].GetComponent<Level083MovingButton>().isClosed)
                    if (transform.eulerAngles.z > 180)
                        if (transform.eulerAngles.z < 360)
                            transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!value.isCompleteLevel)
        {
            // Reset first so that at most one button ends the drag marked as used.
            for (int i = 0; i < buttons.Length; i++)
                buttons[i].isUsed = false;

            for (int i = 0; i < buttons.Length; i++)
            {
                if (!buttons[i].isDisabled)
                {
                    // Slot 2 is measured from its parent's position, the others from their own.
                    if (buttons[i] == buttons[2])
                    {
                        if (Vector2.Distance(mainGear.position, buttons[i].transform.parent.position) < 0.4f)
                        {
                            AudioManager.Instance.PlaySound("AxeHit");

                            int index = i;
                            var snapAngle = GetAngle(index);

                            // GetAngle returns -1 for any index past 3, which skips the tween
                            // while still breaking out of the loop.
                            if (snapAngle >= 0)
                                transform.DORotate(new Vector3(0, 0, snapAngle), 0.2f).SetEase(Ease.OutElastic).OnComplete(() =>
                                 {
                                     buttons[index].isUsed = true;
                                 });
                            break;
                        }
                    }
                    else
                    {
                        if (Vector2.Distance(mainGear.position, buttons[i].transform.position) < 0.4f)
                        {
                            AudioManager.Instance.PlaySound("AxeHit");

                            int index = i;
                            if (angle >= 0)
                                transform.DORotate(new Vector3(0, 0, GetAngle(index)), 0.2f).SetEase(Ease.OutElastic).OnComplete(() =>
                                 {
                                     buttons[index].isUsed = true;
                                 });
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps button indices 0–3 to fixed lever angles in degrees; any other index yields -1.
    /// </summary>
    private int GetAngle(int buttonId)
    {
        switch (buttonId)
        {
            case 0:
                return 82;
            case 1:
                return 20;
            case 2:
                return 4;
            case 3:
                return 270;
            default:
                return -1;
        }
    }
}
