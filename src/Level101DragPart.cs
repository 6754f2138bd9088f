/*
 * A draggable laser segment. Starting a drag lifts it out of its cell, switches its laser off and
 * recomputes the chain. Dropping it snaps it into a nearby empty cell and rechecks once it is in
 * place; otherwise it slides back to where it started.
 */
using DG.Tweening;
using UnityEngine;

public class Level101DragPart : FreeDrag {

    public Level101Cells cellsController;
    public Transform validCell;
    public Transform laser;
    public TutorialStar star;
    public float laserLength;

    Vector3 startPosition;

    void Start () {
        onBeginDrag.AddAction (() => {
            // Reparenting before CheckCurrentLasers empties the old cell, so every laser after
            // that cell switches off.
            transform.parent = cellsController.transform;
            laser.DOScaleX (0, 0.1f);
            cellsController.CheckCurrentLasers ();
            star.Complete();
        });

        onEndDrag.AddAction (OnEndDrag);

        // Stored as a local position, so the return tween is relative to the part's parent at drop
        // time.
        startPosition = transform.localPosition;

        star.Show();
    }

    void OnEndDrag () {

        Transform cell = cellsController.IsLessDistance (transform);
        if (cell != null) {
            AudioManager.Instance.PlaySound ("Beep");
            transform.parent = cell;
            // The check waits until the snap finishes, after the part is already a child of the
            // cell.
            transform.DOLocalMove (Vector3.zero, 0.1f).OnComplete (() => {
                cellsController.CheckCurrentLasers ();
            });
        } else {
            transform.DOLocalMove (startPosition, 0.5f);
        }
    }

    public bool IsValidCell () {
        // A part counts as valid only when its parent is exactly its own validCell.
        if (transform.parent.Equals (validCell)) {
            return true;
        }
        return false;
    }

    public void LaserState (bool active) {
        if (active) {
            laser.DOScaleX (laserLength, 0.1f);
        } else {
            laser.DOScaleX (0, 0.1f);
        }
    }
}
