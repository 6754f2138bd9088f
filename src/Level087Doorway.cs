/*
 * A door that opens only when the monitor shows the DOOR picture, revealing a button whose action
 * starts the gear animation and sets IsGearsActive. A wrong picture gives a short shake and an
 * error sound and leaves the door clickable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level087Doorway : MonoBehaviour, IPointerClickHandler
{
    public Level087Monitor monitorController;
    public SpriteRenderer openedDoor;
    public Collider2D buttonOnDoor;
    public Animator gearAnimator;

    private SpriteRenderer rend;

    public bool IsGearsActive { get; private set; }
    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();

        buttonOnDoor.GetComponent<Level087Button>().action.AddAction(() =>
        {
            gearAnimator.SetTrigger("ActiveGears");
            AudioManager.Instance.PlaySound("Electricity");
            IsGearsActive = true;
        });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (monitorController.picType == Level087PicType.DOOR)
        {
            AudioManager.Instance.PlaySound("Unlock");
            // Completing running tweens first keeps an earlier error shake from leaving the scale
            // mid-shake.
            transform.DOKill(true);
            transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).OnComplete(() =>
            {
                rend.DOFade(0, 0.3f);
                openedDoor.DOFade(1, 0.2f).OnComplete(() =>
                {
                    // The door button only becomes clickable after the open door has faded in.
                    buttonOnDoor.enabled = true;
                });
            });
            GetComponent<Collider2D>().enabled = false;
        }
        else
        {
            transform.DOShakeScale(0.1f, 0.1f, 10, 90, true);
            AudioManager.Instance.PlaySound("Error");
        }
    }
}
