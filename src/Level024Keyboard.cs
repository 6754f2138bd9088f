/*
 * A password keyboard for a door. Its tutorial star shows at start and completes on any click, and
 * a correct password plays the unlock sound and shakes the door.
 */
using UnityEngine;
using DG.Tweening;

public class Level024Keyboard : Keyboard
{
    #region PUBLIC_VARS

    public Transform door;
    public TutorialStar star;

    #endregion PUBLIC_VARS

    #region UNITY_CALLS

    void Start()
    {
        star.Show();
        onClick += delegate() { star.Complete(); };
    }
    #endregion UNITY_CALLS

    #region MY_METHODS

    public override void OnCorrectPassword()
    {
        AudioManager.Instance.PlaySound("Unlock");
        door.DOShakeScale(0.2f, 0.1f, 10, 90, true);
        // Effects play before the base call, which finishes the level.
        base.OnCorrectPassword();
    }

    #endregion MY_METHODS

}
