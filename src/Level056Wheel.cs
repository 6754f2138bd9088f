/*
 * Turns a wheel in 60-degree steps and turns each attached value tile the opposite way, in the
 * same 0.5 s. Overlapping calls are ignored until the current turn finishes, and then the caller's
 * callback runs.
 */
using System;
using UnityEngine;
using DG.Tweening;


public class Level056Wheel : MonoBehaviour
{
    public Level056Value[] values;

    private bool isBusy;
    private int angle; 
    private int rotationState; 

    void Start()
    {
        angle = (int)transform.localEulerAngles.z;
        // Derives the step index from the start angle; for example, 120 degrees gives state 2.
        rotationState = angle / 60;
    }


    public void RotateWheel(Action onComplete)
    {
        if (!isBusy)
        {
            isBusy = true;

            // Angles run 0, 60, …, 300, and the step after 300 wraps to 0 instead of 360. The
            // angle and rotationState reset together.
            if (angle < 300)
            {
                angle += 60;
                rotationState += 1;
            }
            else
                angle = rotationState = 0;

            transform.DOKill(true);

            Vector3 rotation = new Vector3(0f, 0f, angle);

            // Tiles get the same target angle, which they negate, so their labels stay level.
            for (int a = 0; a < values.Length; a++)
                values[a].Rotate(rotation);

            transform.DORotate(rotation, 0.5f).OnComplete(() =>
            {
                // The busy flag is cleared only when the wheel tween ends, and only then is
                // onComplete invoked.
                isBusy = false;

                onComplete();
            });
        }
    }
}
