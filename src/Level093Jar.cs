/*
 * A draggable jar that tilts 70 degrees and hides its shadow while dragged, then slides back to
 * the local position saved at Start when released. MoveToStartPos returns it the same way and
 * enables its Entity component only after the move finishes.
 */
using UnityEngine;
using DG.Tweening;

public class Level093Jar : FreeDrag
{
    public SpriteRenderer shadow;

    private Vector3 startPos;
    private void Start()
    {
        startPos = transform.localPosition;

        onBeginDrag.AddAction(() =>
        {
            shadow.DOFade(0, 0.3f);
            transform.DORotate(new Vector3(0, 0, 70), 0.2f);
        });
        onEndDrag.AddAction(() =>
        {
            transform.DOLocalMove(startPos, 0.5f);
            transform.DORotate(new Vector3(0, 0, 0), 0.2f).SetDelay(0.3f).OnStart(() => 
            {
                shadow.DOFade(1, 0.2f);
            });
        });
    }

    public void MoveToStartPos()
    {
        transform.DOLocalMove(startPos, 0.5f).OnComplete(() =>
        {
            GetComponent<Entity>().enabled = true;
        });
    }
}
