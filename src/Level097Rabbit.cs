/*
 * Moves the rabbit back and forth along local x between about -6 and 6 every frame until
 * IsComplete is set, mirroring the sprite at each turn.
 */
using DG.Tweening;
using UnityEngine;

public class Level097Rabbit : MonoBehaviour {

    public Animator clock;
    public Animator rabbit;
    public Entity keyEntity;

    public float runSpeed { get; set; }
    public bool IsComplete { get; set; }

    bool isRightRun = true;

    void Start () {
        runSpeed = 20;
    }

    void RunRabbit () {
        if (isRightRun) {
            // Movement is per second: at runSpeed 20 and 60 frames per second the rabbit moves
            // about 0.33 units a frame, and at the clock's slowed 1 about 0.017.
            transform.localPosition = new Vector3 (transform.localPosition.x + runSpeed * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
        } else {
            transform.localPosition = new Vector3 (transform.localPosition.x - runSpeed * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
        }

        // The turn is checked after moving, so the rabbit can overshoot a bound by one frame's
        // step before reversing.
        if (transform.localPosition.x > 6) {
            transform.localScale = new Vector3 (-1, 1, 1);
            isRightRun = false;
        } else if (transform.localPosition.x < -6) {
            transform.localScale = new Vector3 (1, 1, 1);
            isRightRun = true;
        }
    }

    /// <summary>
    /// Slides the rabbit to x 4 or -4 in the direction it was running.
    /// </summary>
    public void HideRabbit () {
        if (isRightRun) {
            transform.DOLocalMoveX (4, 0.3f);
        } else {
            transform.DOLocalMoveX (-4, 0.3f);
        }
    }

    void Update () {
        if (!IsComplete) {
            RunRabbit ();
        }
    }
}
