/*
 * A draggable wisp that remembers where it started. If it is dropped within one world unit of the
 * lamp, it completes its star and is handed to the lamp. Otherwise it slides back to its start in
 * 0.5s.
 */
using UnityEngine;
using DG.Tweening;

public class Level111WillOWisp : FreeDrag
{
    public Level111Lamp lamp;
    public TutorialStar star;

    private Vector3 startPos;
    
    private void Start()
    {
        // This local position is the return point for drops that miss the lamp.
        startPos = transform.localPosition;

        onBeginDrag.AddAction(OnBeginDrag);
        onEndDrag.AddAction(OnEndDrag);
        
        star.Show();
    }

    private void OnBeginDrag()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -0.1f);
    }

    private void OnEndDrag()
    {
        if (Vector2.Distance(transform.position, lamp.transform.position) < 1)
        {
            star.Complete();
            lamp.AddWisp(transform);
        }
        else
        {
            transform.DOLocalMove(startPos, 0.5f);
        }
    }
}
