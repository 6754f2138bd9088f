/*
 * Turns mainGear while the player drags the valve sideways and publishes the drag direction for
 * other pieces to read. OnDrag compares the pointer with the previous sample. Leftward motion
 * beyond 0.1 units rotates mainGear positively at 150 degrees per second and sets dragDirection to
 * 1, rightward motion does the reverse with 2, and small motion or the end of a drag resets it to
 * 0. The Animator's State integer mirrors the same three values.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level083Valve : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Transform mainGear;
    /// <summary>
    /// 0 means idle, 1 leftward and 2 rightward; Level083MovingButton treats any value above 0 as
    /// turning.
    /// </summary>
    public int dragDirection;
    public bool isCompleteLevel;
    public LocationController controller;
    public Level083Lever lever;
    public TutorialStar starValve;

    private Animator animator;
    private Vector2 prePos;
    private Vector2 mousePositon;

    private void Start()
    {
        animator = GetComponent<Animator>();

        starValve.Show();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!isCompleteLevel)
        {
            prePos = transform.localPosition;

            AudioManager.Instance.PlaySound("Tap");
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isCompleteLevel)
        {
            mousePositon = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Vector2.Distance(mousePositon, prePos) > 0.1f)
            {
                if (prePos.x > mousePositon.x)
                {
                    mainGear.eulerAngles = new Vector3(0, 0, mainGear.eulerAngles.z + 150f * Time.deltaTime);

                    // State is written only when it changes, so the Animator parameter is not set
                    // again on every drag event.
                    if (animator.GetInteger("State") != 1)
                        animator.SetInteger("State", 1);

                    dragDirection = 1;
                }
                else if (prePos.x < mousePositon.x)
                {
                    mainGear.eulerAngles = new Vector3(0, 0, mainGear.eulerAngles.z - 150f * Time.deltaTime);

                    if (animator.GetInteger("State") != 2)
                        animator.SetInteger("State", 2);

                    dragDirection = 2;
                }

                // The sample only advances after a move past the 0.1 threshold, so slow drags
                // still build up to a turn.
                prePos = mousePositon;
            }
            else
            {
                dragDirection = 0;
                if (animator.GetInteger("State") != 0)
                animator.SetInteger("State", 0);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isCompleteLevel)
        {
            dragDirection = 0;
            if (animator.GetInteger("State") != 0)
                animator.SetInteger("State", 0);
        }
    }

    /// <summary>
    /// Completes the tutorial star of every lever button that has one, then this valve's star, then
    /// hands completion to the LocationController.
    /// </summary>
    public void CompleteLevel()
    {
        for (int i = 0; i < lever.buttons.Length; i++)
            if (lever.buttons[i].star != null)
                lever.buttons[i].star.Complete();

        starValve.Complete();
        controller.CompleteLevel();
    }
}
