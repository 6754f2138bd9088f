/*
 * Ends the level through the key entity. Starting to drag the key completes the key star; using it
 * completes the lock star, plays the unlock sound, shakes the door and finishes the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level023Door : MonoBehaviour
{
    #region PUBLIC_VARS

    public Entity keyEntity;
    public LocationController controller;
    public TutorialStar starKey;
    public TutorialStar starLock;

    #endregion PUBLIC_VARS

    #region UNITY_CALLS

    void Start()
    {
        starKey.Show();
        starLock.Show();
        keyEntity.onUse.AddAction(OnUse);
        keyEntity.onBeginDrag.AddAction(() => { starKey.Complete(); });
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    private void OnUse()
    {
        starLock.Complete();
        AudioManager.Instance.PlaySound("Unlock");
        transform.DOShakeScale(0.2f, 0.05f, 10, 90, true);
        controller.CompleteLevel();
    }

    #endregion
}
