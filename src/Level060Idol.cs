/*
 * Memory-game idol. Idols start revealed and cover themselves after 2 s. Clicking a covered idol
 * uncovers it and, once the fade ends, reports it to the controller, which pairs idols by id.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;

public class Level060Idol : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer emptyIdol, glow;
    public Level060IdolsController idolsController;
    public int id;
    public TutorialStar star;

    private SpriteRenderer rend;
    private bool isActive;
    private bool isOpen = true;

    void Start()
    {
        rend = GetComponent<SpriteRenderer>();

        star.Show();

        // Invoked by method name, so renaming CloseAllIdols breaks the call without a compile
        // error.
        Invoke("CloseAllIdols", 2f);
    }

    private void CloseAllIdols()
    {
        ChangeIdolState(false);
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        // isOpen becomes false only after the covering fade completes, so clicks during the first
        // 2 s or mid-fade do nothing.
        if (!isOpen)
        {
            AudioManager.Instance.PlaySound("AxeHit");
            star.Complete();
            isOpen = true;
            transform.DOShakeScale(0.2f, 0.2f, 10, 90, true);
            ChangeIdolState(true);
        }
    }


    /// <summary>
    /// Opening reports the idol to the controller only when the 0.4 s fade ends. Closing clears
    /// isOpen after its fade, which lets the idol be clicked again.
    /// </summary>
    public void ChangeIdolState(bool open)
    {
        if (open)
            emptyIdol.DOFade(0f, 0.4f).OnComplete(() =>
            {
                idolsController.PutIdol(this);
            });
        else
            emptyIdol.DOFade(1f, 0.4f).OnComplete(() =>
            {
                isOpen = false;
            });
    }


    /// <summary>
    /// Marks the idol as solved; the controller reads this flag through IsActive.
    /// </summary>
    public void Glow()
    {
        glow.DOFade(0.4f, 0.3f);
        AudioManager.Instance.PlaySound("Spell");
        isActive = true;
    }


    public bool IsActive()
    {
        if (isActive)
            return true;

        return false;
    }
}
