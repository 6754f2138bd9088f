/*
 * A draggable torch that, while dragged, heats the bottle on frames when it is within 1 unit of it
 * and cools it on the other frames. On release it tweens back to its start position.
 */
using UnityEngine;
using DG.Tweening;

public class Level102Torch : FreeDrag
{
    public Level102Bottle bottle;

    Vector3 startPosition;

    bool isUsed;
    bool isPlaySound;

    // Start is called before the first frame update
    void Start()
    {
        onBeginDrag.AddAction(() => { isUsed = true; });
        onEndDrag.AddAction(OnEndDrag);
        // The local position captured here is the target OnEndDrag tweens back to.
        startPosition = transform.localPosition;
    }

    private void Update()
    {
        if(isUsed && gameObject.activeSelf)
        { 
            // The wind sound plays once per entry into range; leaving range clears the flag, so
            // entering again plays it again.
            if (Vector2.Distance(transform.position, bottle.transform.position) < 1.0f)
            {
                bottle.HeatGlass();
                if(!isPlaySound)
                {
                    isPlaySound = true;
                    AudioManager.Instance.PlaySound("Wind");
                }
            }
            else
            {
                bottle.CoolingGlass();
                if(isPlaySound)
                {
                    isPlaySound = false;
                }
            }
        }
    }

    void OnEndDrag()
    {
        transform.DOLocalMove(startPosition, 0.5f);
        isUsed = false;
    }
}
