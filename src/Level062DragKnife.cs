/*
 * Knife that is first dragged and then used as an item. Finishing the drag switches it from this
 * drag behaviour to its Entity, and using it reveals the door and completes the level.
 */
using UnityEngine;
using DG.Tweening;


public class Level062DragKnife : Drag
{
    public SpriteRenderer door;
    public LocationController controller;
    public Level062Bag bag;

    private Entity knifeEntity;

    public override void Start()
    {
        // Fetched before base.Start so the Entity exists when the handlers are attached.
        knifeEntity = GetComponent<Entity>();
        base.Start();

        onComplete.AddAction(OnCompleteDrag);
        knifeEntity.onUse.AddAction(OnUseKnife);
    }

    /// <summary>
    /// Hands control to the Entity: its collider and component are enabled, and further dragging is
    /// turned off.
    /// </summary>
    private void OnCompleteDrag()
    {
        knifeEntity.GetComponent<Collider2D>().enabled = true;
        knifeEntity.enabled = true;
        enabled = false;
    }

    private void OnUseKnife()
    {
        bag.starDoor.Complete();
        bag.starKnife.Complete();
        AudioManager.Instance.PlaySound("CottonRip");
        door.DOFade(1f, 0.5f);
        controller.CompleteLevel();
    }
}
