/*
 * A merge-grid tile whose stage is its Level095ItemType and whose sprite comes from the
 * controller's stages array. ChangeType advances one stage. On reaching the seventh stage it ends
 * the puzzle: it flags the controller complete, attaches the key and the second sprite part to
 * this tile, and disables the controller and its collider. ResetType returns the tile to the pool.
 */
using UnityEngine;
using DG.Tweening;

public class Level095Item : MonoBehaviour
{
    public Level095ItemType itemType;
    public Level095CellsController cellsController;

    private SpriteRenderer rend;
    private void OnEnable()
    {
        rend = GetComponent<SpriteRenderer>();
    }
    public void ChangeType()
    {
        // Adding 1 steps to the next enum value, and the sprite is taken from stages at that
        // integer. This relies on the stages being declared in consecutive order.
        itemType = itemType + 1;
        rend.sprite = cellsController.stages[(int)itemType];

        if (itemType.Equals(Level095ItemType.SEVENTH_STAGE))
        {
            cellsController.IsComplete = true;
            cellsController.key.transform.parent = transform;
            cellsController.seventhStagePartTwo.transform.parent = transform;
            cellsController.seventhStagePartTwo.transform.localPosition = new Vector3(0, 0.86f, 0.02f);
            cellsController.key.transform.localPosition = new Vector3(0, 0.82f, 0.01f);
            // The Entity's startPosition is written after the reparenting, so it holds the key's
            // new world position on this tile.
            cellsController.key.GetComponent<Entity>().startPosition = cellsController.key.transform.position;
            AudioManager.Instance.PlaySound("Magic");
            cellsController.key.DOFade(1, 0.3f);
            cellsController.starField.Complete();
            cellsController.starKey.Show();
            cellsController.GetComponent<Collider2D>().enabled = false;
            cellsController.enabled = false;
        }
    }

    public void ResetType()
    {
        itemType = Level095ItemType.FIRST_STAGE;
        rend.sprite = cellsController.stages[0];
        // Parking the tile under stackWrapper empties its cell, because cells judge occupancy by
        // their child count.
        transform.parent = cellsController.stackWrapper;
        transform.localPosition = Vector3.zero;
        cellsController.itemsOnStack.Push(this);
    }

    public void SetType(Level095ItemType type)
    {
        itemType = type;
        rend.sprite = cellsController.stages[(int)type];
    }
}
