/*
 * A ball that cracks on the first click and breaks on the second to reveal a key. Each click
 * finishes any running transform tweens before a short shake, and the sprite changes when the
 * shake ends. On the break the key fades in, its current position becomes its Entity start
 * position, and its collider is enabled. Using the key completes both stars, shakes the door and
 * completes the level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level114Ball : MonoBehaviour, IPointerClickHandler
{
    public Sprite crackedBall;
    public Sprite brokenBall;
    public SpriteRenderer key;
    public LocationController controller;
    public Transform door;
    public TutorialStar starDoor;
    public TutorialStar starKey;
    
    private int crackStep;
    private SpriteRenderer rend;
    
    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        
        key.GetComponent<Entity>().onUse.AddAction(OnUseKey);
        
        starDoor.Show();
        starKey.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Iron");
        // Completing the previous shake also runs its callback, so fast clicks still advance
        // crackStep once per shake.
        transform.DOKill(true);
        
        transform.DOShakeScale(0.1f, 0.1f, 10, 90, true).OnComplete(() =>
        {
            if (crackStep == 0)
            {
                rend.sprite = crackedBall;
                // After this, crackStep is 1, so the next shake breaks the ball.
                crackStep++;
            }
            else if (crackStep == 1)
            {
                GetComponent<Collider2D>().enabled = false;
                rend.sprite = brokenBall;
                key.DOFade(1, 0.1f);
                key.GetComponent<Entity>().startPosition = key.transform.position;
                key.GetComponent<Collider2D>().enabled = true;
                enabled = false;
            }
        });
    }

    private void OnUseKey()
    {
        starDoor.Complete();
        starKey.Complete();
        
        AudioManager.Instance.PlaySound("Unlock");
        door.DOShakeScale(0.2f, 0.2f, 10, 90, true);
        controller.CompleteLevel();
    }
}
