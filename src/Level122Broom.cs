/*
 * A draggable broom sweeps snow off the arrow. While dragged within 1.5 units of the snow, it
 * lowers the snow's alpha and plays a throttled sweep sound. Once the alpha reaches zero, it sets
 * its inherited isComplete flag, disables its collider, returns to its start and activates the
 * stars.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Level122Broom : FreeDrag
{
    public SpriteRenderer snow;

    public Level122Arrow arrow;

    private Vector3 startPos;

    private bool isPlay = false;

    private void Start()
    {
        startPos = transform.position;

        onDrag.AddAction(OnDrag);

        onEndDrag.AddAction(() =>
        {
            transform.DOMove(startPos, 0.3f);
        });
    }

    private void OnDrag()
    {
        if (snow.color.a > 0)
        {
            if (Vector2.Distance(transform.position, snow.transform.position) < 1.5f)
            {
                if (!isPlay)
                {
                    // isPlay limits the sweep sound to one start per second of dragging.
                    StartCoroutine(PlaySound());
                }
                // The alpha drops by half the frame time, so clearing fully opaque snow takes
                // about two seconds of sweeping.
                snow.color = new Color(1, 1, 1, snow.color.a - Time.deltaTime / 2);
            }
        }
        else
        {
            // This branch runs on the first drag frame after the alpha reaches zero or below.
            isComplete = true;
            GetComponent<Collider2D>().enabled = false;
            transform.DOMove(startPos, 0.3f);
            arrow.ActiveStars();
        }
    }

    private IEnumerator PlaySound()
    {
        isPlay = true;
        AudioManager.Instance.PlaySound("Broom");
        yield return new WaitForSeconds(1);
        isPlay = false;
    }
}
