/*
 * Turns the lever to follow the pointer while dragging and converts its rotation into vertical
 * movement of the door. Lifting the door above a set height completes the level. A press only
 * plays a tap shake, guarded by isPressed so it cannot restart while running.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level032Lever : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    public Transform door;
    public LocationController controller;
    public TutorialStar starWell;

    private float angle;
    private float prePos;
    private Vector3 mousePosition;

    private bool isPressed;
    private bool isComplete;

    private void Start()
    {
        starWell.Show();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isComplete)
        {
            // The previous angle is kept so the sign of this frame's change decides whether the
            // door goes up or down.
            prePos = transform.eulerAngles.z;

            mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

            // Vector2.Angle gives 0 to 180 degrees, so whether the pointer is above the pivot
            // picks the formula: straight above gives 90+90=180, straight below gives -90+90=0.
            angle = Vector2.Angle(Vector2.right, mousePosition - transform.position);
            transform.eulerAngles = new Vector3(0, 0, transform.position.y < mousePosition.y ? (angle + 90) : -angle + 90);

            // The door moves only while at or above 1.65, by 1.5 units per second of frame time in
            // the direction of rotation.
            if (door.transform.localPosition.y >= 1.65f)
            {
                if (transform.eulerAngles.z - prePos > 0)
                {
                    door.transform.localPosition = new Vector3(door.transform.localPosition.x, door.transform.localPosition.y + 1.5f * Time.deltaTime, door.transform.localPosition.z);
                }
                else if (transform.eulerAngles.z - prePos < 0)
                {
                    door.transform.localPosition = new Vector3(door.transform.localPosition.x, door.transform.localPosition.y - 1.5f * Time.deltaTime, door.transform.localPosition.z);
                }

                // Clamping back to 1.65 matters because a door below that height would fail the
                // outer test and never move again.
                if (door.transform.localPosition.y < 1.65f)
                {
                    door.transform.localPosition = new Vector3(door.transform.localPosition.x, 1.65f, door.transform.localPosition.z);
                }
                if (door.transform.localPosition.y > 4.7f)
                {
                    isComplete = true;
                    AudioManager.Instance.PlaySound("Tap");
                    controller.CompleteLevel();
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isPressed && !isComplete)
        {
            starWell.Complete();
            isPressed = true;
            AudioManager.Instance.PlaySound("Tap");
            transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).OnComplete(() => {
                isPressed = false;
            });
        }
    }
}
