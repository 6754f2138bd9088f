/*
 * A draggable diod that sits in a Level086Cell and can swap places with another cell's diod.
 * Starting a drag blanks its number and color and lifts it to z -0.03. Ending a drag swaps parents
 * with a diod whose cell is within 0.3 units, settles back into its current cell and asks
 * Level086Cells to refresh all displays. Once the Level086Button is pressed, each refresh shows
 * blue with validValue when the parent cell's state matches validState, and red with validState
 * otherwise.
 */
using DG.Tweening;
using UnityEngine;

public class Level086Diod : FreeDrag
{
    public Level086Cells cellsController;
    public int validState;
    public int validValue;
    public SpriteRenderer number;
    public SpriteRenderer light;
    public TutorialStar star;
    public Level086Button button;

    private SpriteRenderer rend;

    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();

        onEndDrag.AddAction(OnEndDrag);
        onBeginDrag.AddAction(OnBeginDrag);

        star.Show();
    }

    private void OnBeginDrag()
    {
        AudioManager.Instance.PlaySound("Tap");
        number.DOFade(0, 0.2f);
        rend.DOColor(Color.white, 0.2f);
        light.DOColor(new Color(1, 1, 1, 0), 0.2f);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -0.03f);
    }

    private void OnEndDrag()
    {
        for (int i = 0; i < cellsController.cells.Length; i++)
        {
            Level086Diod diod = cellsController.cells[i].GetDiod();
            if (diod != this)
            {
                if (Vector2.Distance(cellsController.cells[i].transform.position, transform.position) < 0.3f)
                {
                    // Swap: the other diod takes this one's old parent, and this one moves under
                    // the target cell.
                    diod.transform.parent = transform.parent;
                    transform.parent = cellsController.cells[i].transform;
                    diod.transform.DOLocalMove(new Vector3(0, 0, -0.01f), 0.1f);
                    transform.DOLocalMove(new Vector3(0, 0, -0.01f), 0.1f).OnComplete(()=> 
                    {
                        cellsController.CheckDiods();
                    });
                }
            }

            // On the last pass this diod settles at the local origin of whichever cell now parents
            // it, which is its old cell when no swap happened.
            if (i == cellsController.cells.Length - 1)
                transform.DOLocalMove(new Vector3(0, 0, -0.01f), 0.1f).OnComplete(() =>
                {
                    cellsController.CheckDiods();
                });
        }

        AudioManager.Instance.PlaySound("Tap");
    }

    public bool IsValidState()
    {
        if (transform.parent.GetComponent<Level086Cell>().state == validState)
            return true;
        return false;
    }

    public void ActiveDiod()
    {
        if (button.IsActive)
        {
            if (transform.parent.GetComponent<Level086Cell>().state == validState)
            {
                // Number sprites are indexed from 1, so validValue 3 shows numbers[2].
                number.sprite = cellsController.numbers[validValue - 1];
                number.DOFade(1, 0.2f);
                rend.DOColor(cellsController.blueColor, 0.2f);
                light.DOColor(cellsController.blueLight, 0.2f);
            }
            else
            {
                // A mismatch shows validState's sprite in red; for example, validState 2 shows
                // numbers[1].
                number.sprite = cellsController.numbers[validState - 1];
                number.DOFade(1, 0.2f);
                rend.DOColor(cellsController.redColor, 0.2f);
                light.DOColor(cellsController.redLight, 0.2f);
            }
        }
    }
}
