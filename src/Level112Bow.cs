/*
 * Runs the bow's three-arrow firing cycle. On start the bow and the first arrow fade in, and the
 * bow's collider is enabled after the arrow appears. Clicking the bow charges it: the bow's
 * collider turns off, the arrow draws back, the taut string shows, and then the targets' collider
 * turns on. BowShot, called by the targets, flips the bow and moves it to the side opposite the
 * click, aims it at the pointer and flies the arrow. After the third hit the bow fades out and the
 * level completes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level112Bow : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer bow;
    public SpriteRenderer bowString;
    public SpriteRenderer tautBowString;
    public SpriteRenderer[] arrows;
    public Collider2D targets;
    public LocationController controller;
    public TutorialStar starBow;
    
    private Collider2D bowCollider;
    /// <summary>
    /// Index of the arrow on the string. It starts at 0 and rises by one with each hit.
    /// </summary>
    private int arrowId;
    
    private void Start()
    {
        bowCollider = GetComponent<Collider2D>();
        bow.DOFade(1, 0.3f);
        bowString.DOFade(1, 0.3f);
        starBow.Show();
        arrows[arrowId].DOFade(1, 0.3f).OnComplete(() =>
        {
            bowCollider.enabled = true;
        });
    }

    private void ChargeBow()
    {
        // The bow's collider stays off until the next arrow has faded in after the shot.
        bowCollider.enabled = false;
        
        AudioManager.Instance.PlaySound("Saw");
        
        arrows[arrowId].transform.DOLocalMoveY(0, 0.15f);
        tautBowString.DOFade(1, 0.2f);
        bowString.DOFade(0, 0.25f).OnComplete(() =>
        {
            targets.enabled = true;
        });
    }
    
    public void BowShot(Vector3 target, float arrowScale, bool isHit)
    {
        targets.enabled = false;
        // A target at world x of 0 or more puts the bow unflipped at local x -1. A target to the
        // left mirrors the bow and puts it at local x 1.
        if (target.x >= 0)
        {
            transform.DOScaleX(1, 0);
            transform.DOLocalMoveX(-1,0.3f).OnComplete(RotateBow);
        }
        else
        {
            transform.DOScaleX(-1, 0);
            transform.DOLocalMoveX(1, 0.3f).OnComplete(RotateBow);
        }
        
        // The 0.4s delay lets the bow's 0.3s move and RotateBow finish first. The arrow flight
        // then starts from OnStart, when that delay ends.
        bowString.DOFade(1, 0.25f).SetDelay(0.4f).OnStart(() => 
            {
                AudioManager.Instance.PlaySound("AxeHit");
                tautBowString.DOFade(0, 0.15f);
                arrows[arrowId].transform.DOMove(target, 0.2f);
                arrows[arrowId].transform.DOScale(arrowScale, 0.2f);
            })
            .OnComplete(() =>
            {
                if (isHit)
                {
                    AudioManager.Instance.PlaySound("HitWood");
                    // Parenting the hit arrow to the targets leaves it stuck there while the bow
                    // moves on to the next arrow.
                    arrows[arrowId].transform.SetParent(targets.transform);
                    arrowId++;
                }
                else
                {
                    // On a miss, the same arrow is reset to the rest pose at local (0, 0.48, 0),
                    // and arrowId stays unchanged, so that arrow is shot again.
                    arrows[arrowId].transform.localPosition = new Vector3(0, 0.48f, 0);
                    arrows[arrowId].transform.localScale = Vector3.one;
                    arrows[arrowId].transform.localRotation = Quaternion.Euler(Vector3.zero);
                }
                
                // Hits at ids 0, 1 and 2 raise arrowId to 3, which hides the bow, so the arrows
                // array needs at least three entries.
                if (arrowId <= 2)
                {
                    arrows[arrowId].DOFade(1, 0.2f).SetDelay(0.1f).OnComplete(() =>
                    {
                        bowCollider.enabled = true;
                    });
                }
                else 
                {
                    HideBow();
                }
            });
    }

    private void RotateBow()
    {
        // Vector2.Angle is unsigned, between 0 and 180, so the sign is chosen by whether the
        // pointer is above or below the bow, with a 14-degree offset added. For example, facing
        // right with the pointer 30 degrees above gives z = 16. Facing left in the same case gives
        // z = -16.
        Vector3 mousePosition = Input.mousePosition;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
        
        float angle;
        if (transform.localScale.x < 0)
        {
            angle = Vector2.Angle(Vector2.left, mousePosition - transform.position);
            transform.eulerAngles = new Vector3(0, 0, transform.position.y < mousePosition.y ? -angle + 14f : angle + 14f);
        }
        else
        {
            angle = Vector2.Angle(Vector2.right, mousePosition - transform.position);
            transform.eulerAngles = new Vector3(0, 0, transform.position.y < mousePosition.y ?  angle - 14f : -angle - 14f);
        }
    }
    
    public void OnPointerClick(PointerEventData eventData)
    {
        ChargeBow();
    }
    
    private void HideBow()
    {
        starBow.Complete();
        bow.DOFade(0, 0.5f);
        bowString.DOFade(0, 0.5f);
        tautBowString.DOFade(0, 0.5f).OnComplete(() =>
        {
            controller.CompleteLevel();
        });
    }
}
