/*
 * Drives two gear-powered mechanisms while this control is in use. First, the drag direction
 * raises or lowers the box door, and once the door reaches local y 1 the gear entity is freed.
 * After that, while the moving button's switcher is on, the same drag slides that button along x
 * until it reaches −0.65. Direction 1 moves down or left and direction 2 moves up or right, at one
 * unit per second. Everything stops once the valve reports the level complete.
 */
using DG.Tweening;
using UnityEngine;



public class Level083Box : Level083Button
{
    public Transform boxDoor;
    public Collider2D gearEntity;
    public Level083MovingButton movingButton;

    float preMainGearAngleZ;
    bool isComplete;

	void Update ()
    {
        if (!value.isCompleteLevel)
        {
            if (isUsed && !isComplete)
            {
                if (value.dragDirection == 1)
                {
                    // Scaled by Time.deltaTime, so the speed is one unit per second whatever the
                    // frame rate.
                    boxDoor.localPosition = new Vector3(boxDoor.localPosition.x, boxDoor.localPosition.y - Time.deltaTime, boxDoor.localPosition.z);
                }
                else if (value.dragDirection == 2)
                {
                    boxDoor.localPosition = new Vector3(boxDoor.localPosition.x, boxDoor.localPosition.y + Time.deltaTime, boxDoor.localPosition.z);
                }
                // The door's floor is 0. Reaching 1 sets isComplete, which ends this branch for
                // good, so the door stops moving there.
                if (boxDoor.localPosition.y < 0f)
                {
                    boxDoor.localPosition = new Vector3(boxDoor.localPosition.x, 0f, boxDoor.localPosition.z);
                }
                else if (boxDoor.localPosition.y >= 1f)
                {
                    isComplete = true;
                    AudioManager.Instance.PlaySound("Tap");
                    gearEntity.GetComponent<Entity>().IsDestroy = false;
                    gearEntity.enabled = true;
                }

                preMainGearAngleZ = mainGear.eulerAngles.z;
            }
            else if(isUsed && movingButton.isSwitcherOn && isComplete)
            {
                if (value.dragDirection == 1)
                {
                    movingButton.transform.localPosition = new Vector3(movingButton.transform.localPosition.x - Time.deltaTime, movingButton.transform.localPosition.y, movingButton.transform.localPosition.z);
                }
                else if (value.dragDirection == 2)
                {
                    movingButton.transform.localPosition = new Vector3(movingButton.transform.localPosition.x + Time.deltaTime, movingButton.transform.localPosition.y, movingButton.transform.localPosition.z);
                }
                // The right limit is x 0. At −0.65 or below, the button is switched off, opened
                // and disabled. Clearing isSwitcherOn makes this branch false from the next frame.
                if (movingButton.transform.localPosition.x > 0f)
                {
                    movingButton.transform.localPosition = new Vector3(0f, movingButton.transform.localPosition.y, movingButton.transform.localPosition.z);
                }
                else if (movingButton.transform.localPosition.x <= -.65f)
                {
                    AudioManager.Instance.PlaySound("Tap");
                    movingButton.isSwitcherOn = false;
                    movingButton.isClosed = false;
                    movingButton.isDisabled = true;
                }

                preMainGearAngleZ = mainGear.eulerAngles.z;
            }
        }
}
}
