/*
 * An hourglass the player turns by dragging. Snapping it into the opposite orientation starts a
 * sand run, and the IsActiveSand flag shows other code when one is running. OnDrag aims the clock
 * at the pointer and OnEndDrag snaps it to 0 or 180 degrees. ActiveSand opens the holders, plays
 * sand for 3 seconds, then 2 seconds later closes them and clears the flag. Complete stops all
 * further input by setting isComplete and disabling the component.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level094Clock : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ParticleSystem sandParticles;
    public SpriteRenderer clockLamp;
    public Transform leftHolder;
    public Transform rightHolder;
    public TutorialStar starLamp;
    public bool IsActiveSand { get; private set; }

    private float angle;
    private Vector3 mousePosition;
    private bool isComplete = false;
    /// <summary>
    /// Records which orientation the last sand run started in, false for upright and true for
    /// upside down. A new run starts only when a snap lands in the other orientation.
    /// </summary>
    private bool isFlip = false;

    private void Start()
    {
        starLamp.Show();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        starLamp.Complete();
        AudioManager.Instance.PlaySound("DragPaper");
        clockLamp.DOFade(0, 0.2f);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(!isComplete && !IsActiveSand)
        {
            mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

            angle = Vector2.Angle(Vector2.right, mousePosition - transform.position);
            // Vector2.Angle returns 0 to 180 degrees with no sign, so whether the pointer is above
            // the pivot picks the sign. For example, a pointer straight above gives 90+270 = 360,
            // which is upright, and a pointer straight below gives -90+270 = 180.
            transform.eulerAngles = new Vector3(0, 0, transform.position.y < mousePosition.y ? angle + 270 : -angle + 270);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(!isComplete && !IsActiveSand)
        {
            // eulerAngles.z reads back in the range 0 to 360, so a tilt of -30 shows as 330 and
            // snaps upright, while anything from 90 to 270 snaps to 180.
            if (transform.eulerAngles.z < 90 || transform.eulerAngles.z > 270)
            {
                transform.DORotate(Vector3.zero, 0.5f).OnComplete(() =>
                {
                    if (isFlip)
                    {
                        IsActiveSand = true;
                        isFlip = false;
                        StartCoroutine(ActiveSand());
                    }
                    else
                    {
                        // Landing in the same orientation as the last run starts nothing and only
                        // relights the lamp at half alpha.
                        IsActiveSand = false;
                        clockLamp.DOFade(0.5f, 0.2f);
                    }                  
                });
            }
            else
            {
                transform.DORotate(new Vector3(0, 0, 180), 0.5f).OnComplete(() =>
                {
                    if (!isFlip)
                    {
                        IsActiveSand = true;
                        isFlip = true;
                        StartCoroutine(ActiveSand());
                    }
                    else
                    {
                        IsActiveSand = false;
                        clockLamp.DOFade(0.5f, 0.2f);
                    }                  
                });
            }
        }
    }

    public IEnumerator ActiveSand()
    {
        AudioManager.Instance.PlaySound("Spell");
        leftHolder.DOLocalMoveX(-0.26f, 0.2f).SetEase(Ease.InExpo);
        rightHolder.DOLocalMoveX(0.27f, 0.2f).SetEase(Ease.InExpo);
        sandParticles.Play();
        yield return new WaitForSeconds(3f);
        sandParticles.Stop();
        // IsActiveSand stays true through the extra 2-second delay, so dragging is blocked for
        // about 5 seconds per run.
        clockLamp.DOFade(0.5f, 0.2f).SetDelay(2).OnStart(() => 
        {
            leftHolder.DOLocalMoveX(-0.14f, 0.2f).SetEase(Ease.InExpo);
            rightHolder.DOLocalMoveX(0.16f, 0.2f).SetEase(Ease.InExpo);
            IsActiveSand = false;
        });        
    }

    public void Complete()
    {
        StopCoroutine(ActiveSand());
        isComplete = true;
        enabled = false;
    }
}
