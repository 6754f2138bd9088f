/*
 * Lifts the soup lid with one click. The lid slides to a fixed x, and the steam fades in 0.2 s
 * later with its sound. The collider and component are then disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;


public class Level011SoupTop : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer steam;
    public TutorialStar starSoupTop;

    void Start()
    {
        starSoupTop.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starSoupTop.Complete();

        AudioManager.Instance.PlaySound("Tap");
        GetComponent<Collider2D>().enabled = false;

        transform.DOLocalMoveX(2.75f, 0.5f);

        steam.DOFade(1f, 0.7f).SetDelay(0.2f).OnStart(() =>
        {
            AudioManager.Instance.PlaySound("Steam");
        });
        enabled = false;
    }
}
