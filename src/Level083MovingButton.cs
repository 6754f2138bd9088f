/*
 * Drives a gear piece that the player places on this button and that must spin with mainGear for a
 * while before a switcher flips. Start wires the gear entity's use and reset callbacks. Each frame
 * that the button isUsed, the gear is seated and the valve reports any drag direction, Update
 * counter-rotates the gear against mainGear and runs down a two-second timer. When the timer ends,
 * the gear is parented here and isComplete turns its collider off on later resets.
 */
using DG.Tweening;
using UnityEngine;

public class Level083MovingButton : Level083Button
{
    public bool isClosed;
    public bool isSwitcherOn;
    public bool isActiveMovingGear;
    public bool isComplete;
    public SpriteRenderer switcherOn;
    public SpriteRenderer SwitcherOff;
    public Entity movingGearEntity;
    public Transform box;
    public TutorialStar starBoxGear;
    /// <summary>
    /// Only frames where every Update condition holds count down, so pausing the drag pauses the
    /// timer rather than restarting it.
    /// </summary>
    private float timeToTurnOff = 2f;

    private void Start()
    {
        starBoxGear.Show();

        movingGearEntity.IsReturnAfterDestroy = false;
        movingGearEntity.onUse.AddAction(() =>
        {
            // Ignores repeated uses while a gear is already seated.
            if (!isActiveMovingGear)
            {
                starBoxGear.Complete();

                AudioManager.Instance.PlaySound("AxeHit");
                isActiveMovingGear = true;
                movingGearEntity.transform.DOMove(transform.position, 0.2f);
            }
        });

        movingGearEntity.onReset.AddAction(() =>
        {
            isActiveMovingGear = false;
            movingGearEntity.transform.parent = box;
            movingGearEntity.transform.eulerAngles = Vector3.zero;
            movingGearEntity.transform.DOMove(movingGearEntity.startPosition, 0.2f);

            // After completion, a reset leaves the gear with its collider disabled.
            if (isComplete)
                movingGearEntity.GetComponent<Collider2D>().enabled = false;
        });
    }

    private void Update()
    {
        if (!value.isCompleteLevel)
        {
            if (isUsed)
            {
                if (!isSwitcherOn)
                {
                    if (isActiveMovingGear)
                    {
                        if (value.dragDirection > 0)
                        {
                            timeToTurnOff -= Time.deltaTime;
                            movingGearEntity.transform.eulerAngles = new Vector3(0, 0, -mainGear.eulerAngles.z);
                            if (timeToTurnOff <= 0)
                            {
                                // Clearing onUse and obj stops the placement handler above from
                                // running again for this gear.
                                movingGearEntity.onUse.ClearActions();
                                movingGearEntity.transform.parent = transform;
                                movingGearEntity.obj = null;
                                isActiveMovingGear = true;
                                isSwitcherOn = true;
                                isComplete = true;
                                switcherOn.DOFade(0, 0.4f);
                                SwitcherOff.DOFade(1, 0.3f);
                                AudioManager.Instance.PlaySound("Spell");
                            }
                        }
                    }
                }
            }
        }
    }
}
