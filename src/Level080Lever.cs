/*
 * Moves a lever down or up on each tap. Its position decides which pocket can be opened: the down
 * pocket needs it down and the top pocket needs it up. Once both pockets are open, CheckPockets
 * points each pocket key's Entity at the other key and locks the lever. Combining either key part
 * records the full key's current position and swaps the hint stars.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level080Lever : MonoBehaviour, IPointerClickHandler
{
    public Transform lever;

    public Level080DownPocket downPocket;
    public Level080TopPocket topPocket;
    public Entity fullKey;
    public Entity keyPart1;
    public Entity keyPart2;

    public TutorialStar star;
    public TutorialStar starKey;

    /// <summary>
    /// Set true in Start. Down is local y 0 and up is 0.25.
    /// </summary>
    public bool isDown { get; private set; }

    void Start ()
    {
        star.Show();

        keyPart1.onCombine.AddAction(() =>
        {
            // Copies the full key's world position at the moment of combining into its start
            // position.
            fullKey.startPosition = new Vector3(fullKey.transform.position.x, fullKey.transform.position.y, fullKey.transform.position.z);
            starKey.Show();
            downPocket.star.Complete();
            topPocket.star.Complete();
        });

        keyPart2.onCombine.AddAction(() =>
        {
            fullKey.startPosition = new Vector3(fullKey.transform.position.x, fullKey.transform.position.y, fullKey.transform.position.z);
            starKey.Show();
            downPocket.star.Complete();
            topPocket.star.Complete();
        });

        isDown = true;
    }
	
    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Tap");
        if(isDown)
        {
            isDown = false;
            lever.DOLocalMoveY(.25f, .2f).SetEase(Ease.InOutElastic);
        }
        else
        {
            isDown = true;
            lever.DOLocalMoveY(0f, .2f).SetEase(Ease.InOutElastic);
        }
    }

    public void CheckPockets()
    {
        if(topPocket.IsOpened && downPocket.IsOpened)
        {
            star.Complete();
            // Cross-links the two keys, so each key's obj refers to the other key's transform.
            topPocket.key.GetComponent<Entity>().obj = downPocket.key.transform;
            downPocket.key.GetComponent<Entity>().obj = topPocket.key.transform;
            // Once both pockets are open, the lever can no longer be moved.
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
