/*
 * Builds the bow on the floor from two pieces. Using the arrow entity (minDistance 1.5) or the
 * rope entity (minDistance 1) completes that piece's star and fades in its sprite. When both
 * sprites are visible, this bow's collider turns on. Clicking it fades out all the pieces and
 * activates the working bow.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level112BowOnFloor : MonoBehaviour, IPointerClickHandler
{
    public Entity arrowEntity;
    public Entity ropeEntity;
    public SpriteRenderer arrow;
    public SpriteRenderer bowString;
    public Level112Bow bow;
    public TutorialStar starArrow;
    public TutorialStar starRope;
    public TutorialStar starBowOnFloor;
    
    private Collider2D bowCollider;
    
    private void Start()
    {
        bowCollider = GetComponent<Collider2D>();
        
        arrowEntity.minDistance = 1.5f;
        arrowEntity.onUse.AddAction(() =>
        {
            starArrow.Complete();
            ShowBowElement(arrow);
        });
        
        ropeEntity.minDistance = 1f;
        ropeEntity.onUse.AddAction(() =>
        {
            starRope.Complete();
            ShowBowElement(bowString);
        });
        
        starArrow.Show();
        starBowOnFloor.Show();
        starRope.Show();
    }

    private void ShowBowElement(SpriteRenderer element)
    {
        AudioManager.Instance.PlaySound("Spell");
        element.DOFade(1, 0.3f).OnComplete(() =>
        {
            // This runs after each fade, so the collider turns on once the second piece has
            // appeared, in whichever order the pieces are used.
            if (arrow.color.a > 0 && bowString.color.a > 0)
            {
                bowCollider.enabled = true;
            }
        });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The collider is disabled first, so this click runs only once.
        bowCollider.enabled = false;
        
        starBowOnFloor.Complete();
        AudioManager.Instance.PlaySound("Leaves");
        GetComponent<SpriteRenderer>().DOFade(0, 0.3f);
        arrow.DOFade(0, 0.3f);
        bowString.DOFade(0, 0.3f);
        // Activating the bow object runs its Start, which fades it in and begins the firing cycle.
        bow.gameObject.SetActive(true);
    }
}
