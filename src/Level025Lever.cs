/*
 * A one-time lever. A tap completes its star, disables its collider and this component, shakes it,
 * flips it to scale y -1 and finishes the level when the flip ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level025Lever : MonoBehaviour, IPointerClickHandler
{
    #region PUBLIC_VARS

    public LocationController controller;
    public TutorialStar starLever;

    #endregion PUBLIC_VARS

    #region INTERFACE_METHODS

    public void OnPointerClick(PointerEventData eventData)
    {
        starLever.Complete();
        AudioManager.Instance.PlaySound("AxeHit");
        GetComponent<Collider2D>().enabled = false;
        transform.DOShakeScale(0.1f, 0.1f, 10, 90, true).OnComplete(() =>
        {
            transform.DOScaleY(-1, 0.3f).SetEase(Ease.InOutElastic).OnComplete(() =>
            {
                controller.CompleteLevel();
            });
        });

        enabled = false;
    }

    #endregion INTERFACE_METHODS
}
