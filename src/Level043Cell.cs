/*
 * One board cell of a capture game on a grid. A player click or an enemy call places a piece here,
 * but only during the matching turn. A piece goes down only when the cell is empty and either has
 * an empty neighbour or touches a piece of the mover's colour. Placing pops a part from the
 * field's stock, parents it under the cell, flips the turn and disables the cell's collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level043Cell : MonoBehaviour, IPointerClickHandler
{
    public Level043Field field;
    public int CellId { get; set; }

    /// <summary>
    /// The enemy reads lastUsedCellId on its next move to pick cells near the player's last
    /// placement.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (field.turn.Equals(Turn.PLAYER))
        {
            field.lastUsedCellId = CellId;
            AddedPart();
        }
    }

    public void AddedEnemyPart()
    {
        if (field.turn.Equals(Turn.ENEMY))
        {
            AddedPart();
        }
    }

    /// <summary>
    /// Emptiness means the cell has no child transform, so the placed part itself is what marks the
    /// cell taken.
    /// </summary>
    void AddedPart()
    {
        if(IsEmptyCell())
        {
            int[] aroundCells = field.GetAroundCellsArrow(CellId, false);
            bool isLine = false;

            if(field.GetAroundCellsArrow(CellId, true).Length == 0)
            {
                for (int i = 0; i < aroundCells.Length; i++)
                {
                    if (field.cells[aroundCells[i]].GetChaildPart() != null)
                    {
                        // State and Turn are compared as ints, so a neighbour counts when its
                        // State number equals the current Turn number.
                        if ((int)field.cells[aroundCells[i]].GetChaildPart().state == (int)field.turn)
                        {
                            isLine = true;
                            break;
                        }
                    }
                }
            }
            
            if(field.GetAroundCellsArrow(CellId, true).Length > 0 || isLine)
            {
                AudioManager.Instance.PlaySound("Tap");
                Level043Part part = field.stockParts.Pop();
                part.AddedOnField((int)field.turn);
                part.transform.parent = transform;
                // z of −0.01 places the piece just in front of the cell.
                part.transform.localPosition = new Vector3(0f, 0f, -0.01f);
                part.transform.DOShakeScale(0.2f, 0.2f, 10, 90f);
                // ChangeTurn runs capture checks and rescoring immediately, before the collider is
                // disabled on the next line.
                field.ChangeTurn();
                GetComponent<Collider2D>().enabled = false;
            }
        }
    }

    public bool IsEmptyCell()
    {
        if (transform.childCount > 0)
        {
            return false;
        }
        return true;
    }

    public Level043Part GetChaildPart()
    {
        if (!IsEmptyCell())
        {
            // Assumes the first child carries a Level043Part; a child without one returns null.
            return transform.GetChild(0).GetComponent<Level043Part>();
        }
        return null;
    }
}
