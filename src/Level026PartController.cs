/*
 * Checks after every piece turn whether all pieces read angle state 0. When they do, it marks the
 * puzzle complete and shakes, then 0.7 s after the shake hides every piece and finishes the level.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using DG.Tweening.Plugins.Options;

public class Level026PartController : MonoBehaviour
{
    #region PUBLIC_VARS

    public Level026Part[] parts;
    public LocationController controller;

    public bool IsComplete {get;set;}

    #endregion PUBLIC_VARS

    #region MY_METHODS

    public void CheckParts()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].GetState() != 0)
            {
                // Any piece off 0 ends the check. An empty array never completes.
                break;
            }

            if (i == parts.Length - 1)
            {
                // Set at once so taps stop turning pieces during the shake and delay.
                IsComplete = true;
                AudioManager.Instance.PlaySound("Unlock");
                transform.DOShakeScale(0.3f, 0.2f, 10, 90, true).OnComplete(() =>
                {
                    Invoke("OpenDoor", 0.7f);
                });
            }
        }
    }

    private void OpenDoor()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].HidePart();
        }

        controller.CompleteLevel();
    }

    #endregion MY_METHODS
}
