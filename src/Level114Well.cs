/*
 * Runs a well puzzle. The bucket is placed, filled by clicking the well, and then used to pour
 * into the tube. Using the floor bucket fades the well bucket in and enables the lever collider. A
 * click on the well runs DrawWater, which lowers and raises the bucket and then enables its
 * collider. Using that bucket runs OnUseBucket, which pours and returns it. When the bucket
 * returns, IsComplete decides whether the cycle repeats or ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level114Well : MonoBehaviour, IPointerClickHandler
{
    public Sprite emptyBucket;
    public Sprite fullBucket;
    public SpriteRenderer bucket;
    public SpriteRenderer waterBucket;
    public Entity bucketEntityOnFloor;
    public Level114Tube tube;
    public TutorialStar starBucketOnFloor;
    public TutorialStar starBucketOnWell;
    public TutorialStar starLever;
    public TutorialStar starWaterBacket;

    private Animator wellAnimator;
    private Collider2D bucketCollider;
    private Collider2D wellLever;
    private Entity bucketEntityOnWell;
    /// <summary>
    /// True from the start of a draw until the poured bucket is back at its local origin, so clicks
    /// on the well in between do nothing.
    /// </summary>
    private bool isFullBucket;

    /// <summary>
    /// Nothing in this class sets it. Once true, the next bucket return completes the remaining
    /// stars and disables both colliders instead of allowing another draw.
    /// </summary>
    public bool IsComplete
    {
        get; set;
    }

    private void Start()
    {
        wellAnimator = GetComponent<Animator>();
        bucketCollider = bucket.GetComponent<Collider2D>();
        wellLever = GetComponent<Collider2D>();
        bucketEntityOnWell = bucket.GetComponent<Entity>();

        bucketEntityOnWell.minDistance = 1f;
        bucketEntityOnWell.IsDestroy = false;
        bucketEntityOnWell.IsReturnAfterDestroy = false;
        bucketEntityOnWell.onUse.AddAction(OnUseBucket);

        bucketEntityOnFloor.minDistance = 1f;
        bucketEntityOnFloor.onUse.AddAction(OnUseBucketOnFloor);

        starBucketOnFloor.Show();
        starBucketOnWell.Show();
    }

    private void OnUseBucket()
    {
        // Turned off first so the bucket cannot be used again while it travels and pours.
        bucketCollider.enabled = false;

        bucket.transform.DOMove(waterBucket.transform.position, 0.3f).OnComplete(
            delegate
            {
                bucket.DOFade(0, 0.2f);

                AudioManager.Instance.PlaySound("Water2");

                waterBucket.DOFade(1, 0.15f).OnComplete(
                    delegate
                    {
                        bucket.sprite = emptyBucket;
                        // Worked timing: a 0.3 s move and a 0.15 s water fade-in, then a 0.5 s
                        // delay before the tube gets water at the start of the 0.15 s fade-out,
                        // then a 1 s return.
                        waterBucket.DOFade(0, 0.15f).SetDelay(0.5f).OnStart(
                            delegate
                            {
                                tube.AddWater();
                                bucket.DOFade(1, 0.2f);
                            }).OnComplete(
                        delegate
                        {
                            bucket.transform.DOLocalMove(Vector3.zero, 1f).SetEase(Ease.OutExpo).OnComplete(
                            delegate
                            {
                                if (!IsComplete)
                                {
                                    // Clearing the flag lets the next click on the well start
                                    // another draw.
                                    isFullBucket = false;
                                }
                                else
                                {
                                    starLever.Complete();
                                    starWaterBacket.Complete();
                                    starBucketOnWell.Complete();

                                    bucketCollider.enabled = false;
                                    wellLever.enabled = false;
                                }
                            });
                    });
            });
        });
    }

    private void DrawWater()
    {
        // Worked timing: the bucket drops 0.7 units in 1 s, waits 1.5 s, then rises in 1.2 s, so
        // it becomes usable 3.7 s after the click.
        if (!isFullBucket && !IsComplete)
        {
            isFullBucket = true;
            wellAnimator.SetTrigger("RotateLever");

            AudioManager.Instance.PlaySound("Tap");

            bucket.transform.DOLocalMoveY(-0.7f, 1f).OnComplete(
                delegate
                {
                    AudioManager.Instance.PlaySound("Water");
                    bucket.sprite = fullBucket;

                    bucket.transform.DOLocalMoveY(0f, 1.2f).SetDelay(1.5f).OnStart(
                        delegate
                        {
                            wellAnimator.SetTrigger("RotateLever");
                        }).OnComplete(
                        delegate
                        {
                            bucketCollider.enabled = true;
                        });
                });
        }
    }

    private void OnUseBucketOnFloor()
    {
        starBucketOnFloor.Complete();

        AudioManager.Instance.PlaySound("HitWood");

        bucket.DOFade(1, 0.6f).OnComplete(
            delegate
            {
                // The lever becomes clickable only after the well bucket has faded in over 0.6 s.
                wellLever.enabled = true;
            });

        starLever.Show();
        starWaterBacket.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        DrawWater();
    }
}
