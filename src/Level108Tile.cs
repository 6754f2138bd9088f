/*
 * Clicking the tile lifts it, fades it out and then enables the key's collider so the key can be
 * used. Using the key completes both stars, shakes the door, hides the holder on every wood and
 * completes the level. The lock star shows on start and the key star shows on the first click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level108Tile : MonoBehaviour, IPointerClickHandler
{
    public Collider2D key;
    public LocationController controller;
    public Transform door;
    public Level108DragWood[] woods;
    public TutorialStar starLock;
    public TutorialStar starKey;

    private void Start()
    {
        key.GetComponent<Entity>().onUse.AddAction(() =>
        {
            starLock.Complete();
            starKey.Complete();
            
            AudioManager.Instance.PlaySound("Unlock");
            door.DOShakeScale(0.1f, 0.1f, 10, 90, true).OnComplete(() =>
            {
                for (int i = 0; i < woods.Length; i++)
                {
                    woods[i].HideHolder();
                }
                controller.CompleteLevel();
            });
        });
        starLock.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starKey.Show();
        
        AudioManager.Instance.PlaySound("AxeHit");
        transform.DOLocalMoveY(transform.localPosition.y + 0.3f, 0.2f).OnComplete(() =>
        {
            key.enabled = true;
        });
        GetComponent<SpriteRenderer>().DOFade(0, 0.2f).SetDelay(0.1f);
        // The tile's collider is turned off at once, so no further click reaches this tile while
        // its tweens run.
        GetComponent<Collider2D>().enabled = false;
    }
}
