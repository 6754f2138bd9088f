/*
 * Pressing a cheese sinks it under water for one second, after which it pops back unless the
 * puzzle was completed in the meantime. The controller checks after each press, so all buttons
 * must be down within that one-second window.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level034CheeseBtn : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer cheeseRendUnderwater;
    public Level034BtnController btnController;
    public TutorialStar star;

    private SpriteRenderer cheeseRend;

    public bool IsActive { get; private set; }

    private void Start()
    {
        star.Show();
        cheeseRend = GetComponent<SpriteRenderer>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!IsActive && !btnController.IsComplete)
        {
            star.Complete();
            IsActive = true;
            // The check runs before the fades, so the press that completes the set leaves this
            // button sunk, because Deactivate then skips it.
            btnController.CheckButtons();
            AudioManager.Instance.PlaySound("Water");
            cheeseRendUnderwater.DOFade(1f, 0.2f);
            cheeseRend.DOFade(0f, 0.3f);

            Invoke("Deactivate", 1f);
        }
    }

    private void Deactivate()
    {
        if (IsActive && !btnController.IsComplete)
        {
            IsActive = false;
            cheeseRendUnderwater.DOFade(0f, 0.3f);
            cheeseRend.DOFade(1f, 0.2f);
        }
    }
}
