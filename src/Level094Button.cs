/*
 * A button that fades out when clicked, turns off its own collider and slides a small door down
 * 0.55 units. Only after that move does the key's collider switch on. Using the key completes both
 * stars, shakes the door and, once the shake ends, fades every hidden element and completes the
 * level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level094Button : MonoBehaviour, IPointerClickHandler
{
    public Transform hiddenSmallDoor;
    public Transform door;
    public Collider2D key;
    public LocationController controller;
    public SpriteRenderer[] hiddenElements;
    public TutorialStar starKey;
    public TutorialStar starBtn;

    private SpriteRenderer rend;
    private new Collider2D collider;
    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();

        key.GetComponent<Entity>().onUse.AddAction(() => 
        {
            starKey.Complete();
            starBtn.Complete();
            AudioManager.Instance.PlaySound("Unlock");
            door.DOShakeScale(0.2f, 0.2f, 10, 90, true).OnComplete(()=> 
            {
                for(int i = 0; i < hiddenElements.Length; i++)
                {
                    hiddenElements[i].DOFade(0, 0.8f);
                }
                // Completion waits for the door shake, so the level ends after the 0.2-second
                // animation rather than at the moment the key is used.
                controller.CompleteLevel();
            });
        });
        starKey.Show();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Beep");
        rend.DOFade(0, 0.2f).SetDelay(0.1f).OnStart(() => 
        {
            AudioManager.Instance.PlaySound("DragWood");
            // Turning the collider off when the fade starts stops later clicks from reaching this
            // handler again.
            collider.enabled = false;
            hiddenSmallDoor.DOLocalMoveY(-0.55f, 0.5f).OnComplete(() => { key.enabled = true; });
        });
    }
}
