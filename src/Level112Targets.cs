/*
 * Turns a click on the targets area into a shot. The pointer's world position becomes the arrow's
 * destination. A click inside an unused target's radius counts as a hit: the target is marked
 * used, its star completes and its rune fades in. Any other click is a miss, shot at arrow scale
 * 0.1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level112Targets : MonoBehaviour, IPointerClickHandler
{
    public Level112Bow bow;
    public Level112Target[] targets;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Z is fixed at -0.01, so the arrow lands at that depth.
        mousePosition = new Vector3(mousePosition.x, mousePosition.y, -0.01f);
        Level112Target target = GetNearTarget(mousePosition);
        
        if (target != null && !target.IsUsed)
        {
            bow.BowShot(mousePosition, target.arrowScale, true);
            target.IsUsed = true;
            target.star.Complete();
            target.rune.DOFade(1, 0.5f).SetDelay(0.5f);
        }
        else
        {
            bow.BowShot(mousePosition, 0.1f, false);
        }
    }

    /// <summary>
    /// The first target in array order wins. A used target inside the radius still stops the
    /// search, so a click on it counts as a miss.
    /// </summary>
    private Level112Target GetNearTarget(Vector3 hitPosition)
    {
        for (int i = 0; i < targets.Length; i++)
        {
            if (Vector2.Distance(hitPosition, targets[i].transform.position) < targets[i].hitRadius)
            {
                return targets[i];
            }
        }

        return null;
    }
}
