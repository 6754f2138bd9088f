/*
 * One-shot button that fades out and then runs its EngineEvent, to which other scripts add
 * actions.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level087Button : MonoBehaviour, IPointerClickHandler
{
    public EngineEvent action;
    public TutorialStar starBtn;

    private SpriteRenderer rend;

    private void Awake()
    {
        // Created in Awake so that Level087Doorway.Start, which runs after every Awake, can add
        // its action.
        action = new EngineEvent();
        rend = GetComponent<SpriteRenderer>();
    }

    private void Start()
    {
        starBtn.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starBtn.Complete();
        AudioManager.Instance.PlaySound("Beep");
        rend.DOFade(0, 0.3f).OnComplete(() =>
        {
            if (action != null)
                action.Execute();
        });

        GetComponent<Collider2D>().enabled = false;
        enabled = false;
    }
}
