/*
 * One-shot button that switches the diod display on: diods only show numbers once IsActive is
 * true, so the click sets it and asks every diod to refresh.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level086Button : MonoBehaviour, IPointerClickHandler
{
    public Level086Cells cellsController;
    public TutorialStar starButton;
    
    public bool IsActive { get; private set; }

    private SpriteRenderer rend;

    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        starButton.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starButton.Complete();
        rend.DOFade(0, 0.2f);
        AudioManager.Instance.PlaySound("Beep");
        // Disabling the collider keeps the click from firing again.
        GetComponent<Collider2D>().enabled = false;
        IsActive = true;
        cellsController.CheckDiods();
    }
}
