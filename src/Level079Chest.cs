/*
 * Runs a chest puzzle. A tap shakes the chest, opens it and fades in a key that can be dragged.
 * Using that key fades in a second key on a pillar. Start shows both hint stars and wires the key
 * callbacks. OnPointerClick plays the unlock sound and calls OpenChest by name after 0.2 s, once
 * the shake is over. Each key's collider is turned on only after its fade ends, so a key can't be
 * touched until it is fully visible.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level079Chest : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer openChest;
    public SpriteRenderer key;
    public SpriteRenderer keyOnPillar;
    public Entity keyOnChest;
    public TutorialStar starKeyOnPillar;
    public TutorialStar starKeyOnChest;

    private SpriteRenderer rend;
    /// <summary>
    /// Cached in Start and turned off on the first click, so the chest opens only once.
    /// </summary>
    private Collider2D collider;

    private void Start()
    {
        starKeyOnChest.Show();
        starKeyOnPillar.Show();
        rend = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();

        keyOnChest.onUse.AddAction(() =>
        {
            AudioManager.Instance.PlaySound("AxeHit");
            keyOnPillar.DOFade(1f, .5f).OnComplete(() =>
            {
                keyOnPillar.GetComponent<Collider2D>().enabled = true; 
            });
        });

        keyOnChest.onBeginDrag.AddAction(() => starKeyOnChest.Complete());
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Taken at click time, so the value is wherever keyOnChest sits when the chest is opened.
        keyOnChest.startPosition = keyOnChest.transform.position;
        AudioManager.Instance.PlaySound("Unlock");
        transform.DOShakeScale(.2f, .1f, 10, 90f);
        collider.enabled = false;
        // This is a string-based Invoke, so renaming OpenChest breaks the call without a compile
        // error. The 0.2 s delay matches the length of the shake above.
        Invoke("OpenChest", .2f);
        enabled = false;
    }

    private void OpenChest()
    {
        // Squash and stretch: the Y scale goes to 1.3 and back to 1 over 0.2 s in total, while the
        // closed sprite fades out and the open sprite fades in.
        transform.DOScaleY(1.3f, .1f).OnComplete(() =>
        {
            transform.DOScaleY(1f, .1f);
        });

        rend.DOFade(0f, .3f);
        openChest.DOFade(1f, .2f);
        key.DOFade(1f, .2f).OnComplete(() =>
        {
            key.GetComponent<Collider2D>().enabled = true;
        });
    }
}
