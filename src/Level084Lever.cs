/*
 * Rotates a crank with the pointer and, while it keeps turning, steps every Level084Cell to its
 * next card at most once per 0.3 seconds of counted drag time. A step happens only when all cells
 * report isReady, so no cell starts a new slide in the middle of a tween. CompleteLevel locks the
 * crank and fades every cell out.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level084Lever : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    public Level084Cell[] cells;
    public TutorialStar star;

    private bool isComplete;

    private float angle;
    private float prePos;
    private Vector3 mousePosition;
    private float timeToChangeCard;
    private const float changeCardInterval = 0.3f;

    private void Start()
    {
        timeToChangeCard = changeCardInterval;

        star.Show();
    }

    private void ChangeCardInCells()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            // Any unready cell cancels the whole step; with no cells nothing happens.
            if (!cells[i].isReady)
                break;
            if (i == cells.Length - 1)
                for (int j = 0; j < cells.Length; j++)
                    cells[j].NextCard();
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!isComplete)
            AudioManager.Instance.PlaySound("Tap");
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isComplete)
        {

            prePos = transform.eulerAngles.z;
            mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            angle = Vector2.Angle(Vector2.right, mousePosition - transform.position);
            // The unsigned angle takes its sign from the pointer's height and is offset by -90
            // degrees.
            transform.eulerAngles = new Vector3(0, 0, transform.position.y < mousePosition.y ? angle - 90 : -angle - 90);

            if (transform.eulerAngles.z != prePos)
            {
                // The timer only runs down on drag events that actually change the rotation.
                if (timeToChangeCard <= 0)
                {
                    timeToChangeCard = changeCardInterval;
                    ChangeCardInCells();
                }
                else
                    timeToChangeCard -= Time.deltaTime;
            }
        }
    }

    public void CompleteLevel()
    {
        isComplete = true;
        GetComponent<Collider2D>().enabled = false;

        for (int i = 0; i < cells.Length; i++)
            cells[i].HideCell();
    }
}
