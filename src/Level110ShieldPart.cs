/*
 * A draggable shield part. When a drag begins its local z is set to -0.1. When it is dropped, it
 * either swaps with the same-state part of a nearby cell through the controller, or slides back to
 * the center of its own cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level110ShieldPart : FreeDrag
{
    public Level110ShieldPartState shieldState;
    public Level110CellsController cellsController;
    public int id;
    
    private void Start()
    {

        onEndDrag.AddAction(OnEndDrag);

        onBeginDrag.AddAction(OnBeginDrag);
    }

    private void OnBeginDrag()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -0.1f);
    }

    private void OnEndDrag()
    {
        Level110Cell cell = cellsController.GetNearCell(transform);
        if (cell != null)
        {
            cellsController.ChangeParts(GetCurrentCell(), cell, shieldState);
        }
        else
        {
            // With no nearby cell, the part returns to local zero, which is its cell's center.
            transform.DOLocalMove(Vector3.zero, 0.3f);
        }
    }

    /// <summary>
    /// Returns the parent's Level110Cell, or null if the parent has none.
    /// </summary>
    private Level110Cell GetCurrentCell()
    {
        if (transform.parent.GetComponent<Level110Cell>() != null)
        {
            return transform.parent.GetComponent<Level110Cell>();
        }
        return null;
    }
}
