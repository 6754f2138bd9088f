/*
 * Runs the shield-swapping puzzle. A dropped part asks for a nearby cell other than its own, and
 * the two parts with the dropped part's state trade parents and slide to their new cell centers.
 * After the slide every cell is checked. When each cell's two parts share an id, all cells
 * complete, the door slides up and the level completes.
 */
using UnityEngine;
using DG.Tweening;

public class Level110CellsController : MonoBehaviour
{
    public Level110Cell[] cells;
    public Transform door;
    public LocationController controller;

    /// <summary>
    /// Returns the first cell in array order, other than the part's current parent, whose center is
    /// within 0.4 world units of the part. Returns null if none is that close.
    /// </summary>
    public Level110Cell GetNearCell(Transform currentPart)
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i].transform != currentPart.parent && Vector2.Distance(cells[i].transform.position, currentPart.position) < 0.4f)
            {
                return cells[i];
            }
        }
        return null;
    }

    public void ChangeParts(Level110Cell cell1, Level110Cell cell2, Level110ShieldPartState partState)
    {
        AudioManager.Instance.PlaySound("AxeHit");
        
        Level110ShieldPart part1 = cell1.GetShieldPart(partState);
        Level110ShieldPart part2 = cell2.GetShieldPart(partState);
        
        // Trading parents keeps each cell at one part of this state.
        part1.transform.SetParent(cell2.transform);
        part2.transform.SetParent(cell1.transform);

        part1.transform.DOLocalMove(Vector3.zero, 0.3f);
        // Only the second tween triggers the check. Both tweens last 0.3s, so both parts are in
        // place by then.
        part2.transform.DOLocalMove(Vector3.zero, 0.3f).OnComplete(() =>
        {
            CheckCells();
        });
    }

    public void CheckCells()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            Level110ShieldPart[] parts = cells[i].GetParts();
            // A cell whose two ids differ stops the scan, so completion needs every cell to match.
            if (!parts[0].id.Equals(parts[1].id))
            {
                break;
            }

            if (i == cells.Length - 1)
            {
                AudioManager.Instance.PlaySound("OpeningShutters");
                CompleteLevel();
                door.DOLocalMoveY(2.1f, 1f);
            }
        }
    }

    private void CompleteLevel()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].OnComplete();
        }
        
        controller.CompleteLevel();
    }
}
