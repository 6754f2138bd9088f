/*
 * While in use, slides the crate along x with the valve's drag direction, holding it at 0.46 or
 * more, and spins four gears with the main gear. When the crate reaches x 1 it plays the shutter
 * sound, moves the crate to x 5 over 2 s and tells the valve the level is complete.
 */
using DG.Tweening;
using UnityEngine;

public class Level083Crate : Level083Button
{
    public Transform[] gears;
    public Transform crate;

    bool isComplete;

    void Update()
    {
        if (!value.isCompleteLevel)
        {
            if (isUsed && !isComplete)
            {
                if (value.dragDirection == 1)
                {
                    crate.localPosition = new Vector3(crate.localPosition.x - Time.deltaTime, crate.localPosition.y, crate.localPosition.z);
                }
                else if (value.dragDirection == 2)
                {
                    crate.localPosition = new Vector3(crate.localPosition.x + Time.deltaTime, crate.localPosition.y, crate.localPosition.z);
                }
                // No upper clamp is needed: reaching 1 sets isComplete, which ends this branch.
                if (crate.localPosition.x < 0.46f)
                {
                    crate.localPosition = new Vector3(.46f, crate.localPosition.y, crate.localPosition.z);
                }
                else if (crate.localPosition.x >= 1f)
                {
                    isComplete = true;
                    AudioManager.Instance.PlaySound("OpeningShutters");
                    crate.DOLocalMoveX(5, 2);
                    // Setting isCompleteLevel halts the Update logic here and in the box.
                    value.isCompleteLevel = true;
                    value.CompleteLevel();
                }

                // Gears 0 and 2 take the negated main gear angles and gears 1 and 3 take the same
                // angles, so neighbouring gears turn opposite ways.
                gears[0].eulerAngles = -mainGear.eulerAngles;
                gears[1].eulerAngles = mainGear.eulerAngles;
                gears[2].eulerAngles = -mainGear.eulerAngles;
                gears[3].eulerAngles = mainGear.eulerAngles;
            }
        }
    }
}
