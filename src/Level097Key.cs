/*
 * A key that rides on the running rabbit. Dragging it reparents it to main so it stops following
 * the rabbit; releasing it reattaches it beside the rabbit. Using it stops the rabbit, completes
 * the three stars, shakes the door and then completes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level097Key : Entity {

    public Transform rabbit;
    public Transform main;

    public TutorialStar starKey;
    public TutorialStar starLock;
    public TutorialStar starClock;

    public Level097Clock clockController;
    public Transform door;
    public LocationController controller;

    void Start () {

        IsMoveToStartPos = false;
        starClock.Show ();
        starLock.Show ();
        starKey.Show ();

        onUse.AddAction (() => {
            clockController.GetComponent<Collider2D> ().enabled = false;
            // IsComplete stops the rabbit's Update movement and makes the clock's coroutine keep
            // the slowed speeds.
            clockController.rabbitController.IsComplete = true;
            clockController.rabbitController.clock.speed = 0.05f;
            clockController.rabbitController.HideRabbit ();
            starClock.Complete ();
            starLock.Complete ();
            starKey.Complete ();
            AudioManager.Instance.PlaySound ("Unlock");
            door.DOShakeScale (0.2f, 0.2f).OnComplete (() => {
                controller.CompleteLevel ();
            });
        });

        onBeginDrag.AddAction (() => {
            transform.parent = main;
        });

        onEndDrag.AddAction (() => {
            Invoke ("MoveToStart", 0.1f);
        });
    }

    void MoveToStart () {
        transform.parent = rabbit;
        // The offset is in the rabbit's local space, so when the rabbit flips its x scale to -1
        // the key ends up on the mirrored side.
        transform.localPosition = new Vector3 (0.55f, 0, -0.01f);
    }

}
