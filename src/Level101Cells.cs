/*
 * Runs the laser puzzle cells. IsLessDistance lets a dropped part snap into an empty cell.
 * CheckCurrentLasers lights each part's laser from the first cell onward while every earlier cell
 * holds its correct part. When every cell does, CompleteLaser locks the parts, flashes the end ray
 * and light points, switches it all off and completes the level.
 */
using DG.Tweening;
using UnityEngine;

public class Level101Cells : MonoBehaviour {

    public Transform[] cells;
    public SpriteRenderer[] lightPoints;
    public Transform endLaserRay;
    public Transform startLaserRay;
    public Transform firstLaserRay;
    public LocationController controller;

    /// <summary>
    /// Returns the first empty cell within 0.3 of part, or null. Occupied cells are skipped.
    /// </summary>
    public Transform IsLessDistance (Transform part) {
        for (int i = 0; i < cells.Length; i++) {
            if (cells[i].childCount == 0 && Vector2.Distance (part.position, cells[i].position) < 0.3f) {
                return cells[i];
            }
        }

        return null;
    }

    /// <summary>
    /// The laser chain breaks at the first empty or wrong cell. For example, cell 0 correct, cell 1
    /// empty and cell 2 correct lights only cell 0's laser.
    /// </summary>
    public void CheckCurrentLasers () {

        bool isValid = true;

        for (int i = 0; i < cells.Length; i++) {

            if (cells[i].childCount > 0) {

                Level101DragPart dragPart = cells[i].GetChild (0).GetComponent<Level101DragPart> ();

                // Once isValid is false it stays false, so every later part gets its laser
                // switched off even if it sits in its valid cell.
                if (isValid && dragPart.IsValidCell ()) {
                    dragPart.LaserState (true);
                } else {
                    isValid = false;
                    dragPart.LaserState (false);
                }

            } else {
                isValid = false;
            }

            // isValid at the last index means every cell is filled with its correct part.
            if (i == cells.Length - 1 && isValid) {
                CheckLasers ();
            }
        }
    }

    /// <summary>
    /// Calls CompleteLaser only when every cell holds a part that sits in its valid cell.
    /// </summary>
    void CheckLasers () {
        for (int i = 0; i < cells.Length; i++) {
            if (cells[i].childCount > 0) {
                if (!cells[i].GetChild (0).GetComponent<Level101DragPart> ().IsValidCell ()) {
                    break;
                } else {
                    if (i == cells.Length - 1) {
                        CompleteLaser ();
                    }
                }
            } else {
                break;
            }
        }
    }

    void CompleteLaser () {
        for (int i = 0; i < cells.Length; i++) {
            if (cells[i].childCount > 0) {
                Level101DragPart dragPart = cells[i].GetChild(0).GetComponent<Level101DragPart>();
                dragPart.isComplete = true;
                // Disabling the colliders stops the finished parts from being dragged again.
                dragPart.GetComponent<Collider2D>().enabled = false;
            }
        }
        AudioManager.Instance.PlaySound ("Electricity");
        // The end ray extends after 0.3 seconds, the light points brighten when it finishes, and
        // one second later everything fades and the level completes.
        endLaserRay.DOScaleX (3.2f, 0.1f).SetDelay (0.3f).OnComplete (() => {
            for (int i = 0; i < lightPoints.Length; i++) {
                lightPoints[i].DOFade (0.8f, 0.1f);
            }

            endLaserRay.DOScaleX (0, 0.1f).SetDelay (1).OnStart (() => {
                startLaserRay.DOScaleX (0, 0.1f);
                firstLaserRay.DOScaleX(0,0.1f);
                for (int i = 0; i < cells.Length; i++) {
                    if (cells[i].childCount > 0) {
                        Level101DragPart dragPart = cells[i].GetChild (0).GetComponent<Level101DragPart> ();
                        dragPart.LaserState (false);
                    }
                }

                for (int i = 0; i < lightPoints.Length; i++) {
                    lightPoints[i].DOFade (0, 0.1f);
                }
                controller.CompleteLevel();
            });
        });
    }
}
