/*
 * Drives a draggable jar that melts the top icicles. Using the kerosene runs a pour animation,
 * swaps in the gas sprite and only then points the matches entity's obj at the jar. Using the
 * matches swaps in the flame sprite and clears the inherited isComplete flag. Dragging the jar
 * then melts the top icicles one at a time in Update. The level needs both these icicles hidden
 * and the bottom icicles broken, and CheckAllIcicles is called from both places, so whichever
 * finishes last completes the level.
 */
using DG.Tweening;
using UnityEngine;

public class Level120Jar : FreeDrag
{
    public Sprite jarWithGas;

    public Sprite jarWithFlame;

    public SpriteRenderer[] topIcicles;

    public SpriteRenderer pouringKerosin;

    public Entity kerosinEntity;

    public Entity matchesEntity;

    public LocationController controller;

    public Level120BottomIcicles bottomIcicles;

    private SpriteRenderer jar;

    private Vector3 startPos;

    private int iciclesId = 0;

    private bool isUsed = false;

    private bool isHideIcicles = false;

    private void Start()
    {
        // Starts true. OnUseMatches clears it, and finishing the melt sets it again.
        isComplete = true;
        startPos = transform.position;
        jar = GetComponent<SpriteRenderer>();

        kerosinEntity.onUse.AddAction(OnUseKerosin);
        matchesEntity.onUse.AddAction(OnUseMatches);

        onBeginDrag.AddAction(() =>
        {
            isUsed = true;
        });

        onEndDrag.AddAction(() =>
        {
            isUsed = false;
            transform.DOMove(startPos, 0.3f);
        });
    }

    private void OnUseKerosin()
    {
        pouringKerosin.DOFade(1, 0.3f).OnComplete(() =>
        {
            pouringKerosin.DOFade(0, 0.3f).SetDelay(0.3f).OnStart(() =>
            {
                AudioManager.Instance.PlaySound("Water2");
            }).OnComplete(() =>
            {
                jar.sprite = jarWithGas;
                // The matches entity receives the jar as its obj only after the pour fade-out
                // ends.
                matchesEntity.obj = transform;
            });
        });
    }

    private void OnUseMatches()
    {
        jar.sprite = jarWithFlame;
        isComplete = false;
        AudioManager.Instance.PlaySound("Matches");
    }

    private void Update()
    {
        if (isUsed)
        {
            // Icicles melt strictly in array order, and only the current one is tested against the
            // jar.
            if (iciclesId < 3)
            {
                if (Vector2.Distance(topIcicles[iciclesId].transform.position, transform.position) < 0.5f)
                {
                    // Alpha falls by the frame time, so about one second spent within 0.5 units
                    // melts an icicle. Moving out of range pauses the melt without undoing it.
                    topIcicles[iciclesId].color = new Color(1, 1, 1, topIcicles[iciclesId].color.a - Time.deltaTime);
                    if (topIcicles[iciclesId].color.a <= 0)
                    {
                        iciclesId++;
                    }
                }
            }
            else
            {
                // iciclesId is 3 here, so this finishes fading the third icicle to zero.
                topIcicles[iciclesId - 1].DOFade(0, 0.3f);
                isUsed = false;
                isComplete = true;
                GetComponent<Collider2D>().enabled = false;
                transform.DOMove(startPos, 0.3f);
                isHideIcicles = true;
                CheckAllIcicles();
            }
        }
    }

    public void CheckAllIcicles()
    {
        if (bottomIcicles.IsComplete && isHideIcicles)
        {
            controller.CompleteLevel();
        }
    }
}
