/*
 * A draggable lever that steers a chain in four directions. While the pointer is held, Update
 * measures the cursor's angle around a pivot just above the lever and passes it to MoveItem.
 * MoveItem sorts the angle into one of four 90° sectors and nudges the chain every frame. On first
 * entering a sector it also tilts or squashes the lever and plays a tap. Releasing the pointer
 * resets the lever and the direction flags. Input is ignored once the chain reports isComplete.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level042Lever : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Level042Chain chain;
    public TutorialStar starLever;

    /// <summary>
    /// Pivot set on pointer down to 0.9 units above the lever's position; every angle and the dead
    /// zone are measured from it.
    /// </summary>
    Vector2 initialPosition;
    Vector2 touchPosition;
    Vector2 targetPosition;
    bool isActive;
    /// <summary>
    /// Only one of these four flags is true at a time. They make each sector's tween, sound and
    /// RotateChain call fire once on entry rather than every frame.
    /// </summary>
    bool isLeftMove;
    bool isRightMove;
    bool isUpMove;
    bool isDownMove;
    float timeToSound;

    private void Awake()
    {
        targetPosition = Vector2.zero;
    }

    void Start ()
    {
        starLever.Show();
    }
	
	void Update ()
    {
		if(isActive)
        {
            Vector2 cursorPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Dead zone: a cursor within 0.2 world units of the pivot leaves the lever in its
            // current state.
            if (Vector2.Distance(initialPosition, cursorPosition) > 0.2f)
            {
                // Vector2.Angle only gives 0–180. The cross product's z equals minus the offset's
                // y, so a cursor below the pivot flips to 360 minus the angle, giving 0–360
                // anticlockwise. Example: straight down is 90, becomes 270, and lands in the
                // 225–315 sector.
                float angle = Vector2.Angle(cursorPosition - initialPosition, Vector2.right);
                if (Vector3.Cross(cursorPosition - initialPosition, Vector2.right).z > 0)
                    angle = 360f - angle;
                MoveItem(angle);
            }
        }
    }

    /// <summary>
    /// Sectors: 45–135 calls MoveChain with a y step of 0.7 × deltaTime, and 225–315 with −0.7 ×
    /// deltaTime. 135–225 uses an x step of −0.3 × deltaTime, and the rest (below 45 or from 315)
    /// +0.3 × deltaTime. Steps scale with deltaTime, so speed does not depend on frame rate.
    /// </summary>
    void MoveItem(float angle)
    {
        if (angle < 135 && angle >= 45)
        {
            if (!isUpMove)
            {
                isUpMove = true;
                isRightMove = false;
                isDownMove = false;
                isLeftMove = false;
                transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f);
                transform.DOScale(new Vector2(0.9f, 1.1f), 0.5f);
                AudioManager.Instance.PlaySound("Tap");

            }
            chain.MoveChain(0f, 0.7f * Time.deltaTime);
        }
        else if (angle < 225 && angle >= 135)
        {
            if (!isLeftMove)
            {
                isUpMove = false;
                isRightMove = false;
                isDownMove = false;
                isLeftMove = true;
                transform.DORotate(new Vector3(0f, 0f, 20f), 0.5f);
                transform.DOScale(1f, 0.5f);
                chain.RotateChain(0.5f, 0.2f);
                AudioManager.Instance.PlaySound("Tap");
            }
            chain.MoveChain(0.3f * -Time.deltaTime, 0f);
        }
        else if (angle < 315 && angle >= 225)
        {
            if (!isDownMove)
            {
                isUpMove = false;
                isRightMove = false;
                isDownMove = true;
                isLeftMove = false;
                transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f);
                transform.DOScale(new Vector2(1.1f, 0.9f), 0.5f);
                AudioManager.Instance.PlaySound("Tap");
            }
            chain.MoveChain(0f, 0.7f * -Time.deltaTime);
        }
        else if ((angle < 45 && angle >= 0) || angle >= 315)
        {
            if (!isRightMove)
            {
                isUpMove = false;
                isRightMove = true;
                isDownMove = false;
                isLeftMove = false;
                transform.DORotate(new Vector3(0f, 0f, -20f), 0.5f);
                transform.DOScale(1f, 0.5f);
                chain.RotateChain(0.5f, 0.2f);
                AudioManager.Instance.PlaySound("Tap");
            }
            chain.MoveChain(0.3f * Time.deltaTime, 0f);
        }
    }

    /// <summary>
    /// Completes the lever's tutorial star on the first press, and arms Update by fixing the pivot
    /// from the lever's current position.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if(!chain.isComplete)
        {
            starLever.Complete();
            touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
            initialPosition = new Vector2(transform.position.x, transform.position.y + 0.9f);
            isActive = true;
        }
    }

    /// <summary>
    /// Clearing all four flags makes the next drag replay the entry tween and sound even in the
    /// same sector.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if(!chain.isComplete)
        {
            isActive = false;
            transform.DORotate(Vector3.zero, 0.5f);
            transform.DOScale(1f, 0.5f);
            isUpMove = isRightMove = isDownMove = isLeftMove = false;
            chain.RotateChain(1f, 0.5f);
        }
    }
}
