/*
 * Bag that opens on its first click. It swaps the closed sprite for the opened and cover sprites,
 * reveals the knife and makes it draggable once it has faded in, and shows the door hint.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;


public class Level062Bag : MonoBehaviour, IPointerClickHandler 
{
    public TutorialStar starBag;
    public TutorialStar starKnife;
    public TutorialStar starDoor;

    public SpriteRenderer knife;
    public SpriteRenderer openedBug;
    public SpriteRenderer closedBug;
    public SpriteRenderer coverBug;

    private Collider2D collider;

    void Start()
    {
        collider = GetComponent<Collider2D>();

        starBag.Show();
        starKnife.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starDoor.Show();
        starBag.Complete();
        closedBug.DOFade(0f, 0.7f);
        coverBug.DOFade(1f, 0.5f);
        // The knife starts fading as the bag opens, and its collider is enabled only after that
        // fade, so it cannot be grabbed while invisible.
        openedBug.DOFade(1f, 0.5f).OnStart(() =>
        {
            knife.DOFade(1f, 0.5f).OnComplete(() =>
            {
                knife.GetComponent<Collider2D>().enabled = true;
            });
        });
        AudioManager.Instance.PlaySound("Tap");
        // Disabling both the collider and the component makes this a one-time action.
        collider.enabled = false;
        enabled = false;
    }
}
