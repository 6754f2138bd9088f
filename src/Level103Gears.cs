/*
 * Turns two gears in opposite directions, 45 degrees per click, through eight positions. Clicks
 * are ignored while the top gear's rotation tween runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level103Gears : MonoBehaviour, IPointerClickHandler
{
    public Transform topGear;
    public Transform bottomGear;

    public TutorialStar starGears;

    bool isBusy;
    int state = 4;

    // Start is called before the first frame update
    void Start()
    {
        starGears.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(!isBusy)
        {
            starGears.Complete();
            AudioManager.Instance.PlaySound("AxeHit");
            isBusy = true;

            // state starts at 4, so the first click gives 5, which is 225 degrees; after 7 it
            // wraps to 0, so the angles run from 0 to 315.
            if(state == 7)
            {
                state = 0;
            }
            else
            {
                state++;
            }
            float angle = state * 45;
            
            bottomGear.DORotate(new Vector3(0,0,-angle), 0.3f);
            topGear.DORotate(new Vector3(0, 0, angle), 0.3f).OnComplete(()=> 
            { 
                isBusy = false; 
            });
        }
    }
}
