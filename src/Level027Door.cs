/*
 * Finishes the level through the key entity. Starting to drag the key completes the key star;
 * using it completes the door star, plays the unlock sound, shakes the door and finishes the
 * level.
 */
using UnityEngine;
using DG.Tweening;

public class Level027Door : MonoBehaviour
{
    #region PUBLIC_VARS

    public LocationController controller;
    public Entity keyEntity;
    public TutorialStar starDoor;
    public TutorialStar starKey;
    #endregion PUBLIC_VARS

    #region UNITY_CALLS

    void Start()
    {
        starDoor.Show();
        starKey.Show();
        // These subscribe with += rather than AddAction, like Level022ButtonController.
        keyEntity.onUse += OnUse;
        keyEntity.onBeginDrag += delegate() { starKey.Complete(); };
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    private void OnUse()
    {
        starDoor.Complete();
        AudioManager.Instance.PlaySound("Unlock");
        transform.DOShakeScale(0.2f, 0.1f, 10, 90, true);
        controller.CompleteLevel();
    }

    #endregion MY_METHODS
}
