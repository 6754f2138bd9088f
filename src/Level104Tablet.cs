/*
 * On click, moves the tablet onto its floor spot and swaps it for the floor sprite. Its collider
 * is disabled so the click acts only once.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level104Tablet : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer tabletOnFloor;

    public TutorialStar starTablet;

    SpriteRenderer rend;

    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        starTablet.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Leaves");
        starTablet.Complete();
        GetComponent<Collider2D>().enabled = false;
        transform.DOMove(tabletOnFloor.transform.position, 0.4f);
        // The fade starts 0.3 s into the 0.4 s move, and the floor sprite begins fading in as it
        // starts.
        rend.DOFade(0f, 0.1f).SetDelay(0.3f).OnStart(()=> { tabletOnFloor.DOFade(1f, 0.1f); });
    }
}
