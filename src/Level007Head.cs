/*
 * A small head that opens the first time any 3D trigger enters, stays in or leaves its collider.
 * It then asks that collider's Level007Trigger to check whether all heads are open.
 */
using UnityEngine;
using DG.Tweening;

public class Level007Head : MonoBehaviour
{
    public SpriteRenderer openHead;
    public SpriteRenderer closeHead;
    public string value;

    private bool isUsed;

    public bool IsOpen { get; private set; }

    void OnTriggerEnter(Collider trigger)
    {
        // isUsed becomes true inside OpenLock, so only the first trigger event of any kind reaches
        // CheckHeads. The other collider must carry a Level007Trigger.
        if (!isUsed)
        {
            OpenLock();
            trigger.GetComponent<Level007Trigger>().CheckHeads();
        }
    }

    void OnTriggerStay(Collider trigger)
    {
        if (!isUsed)
        {
            OpenLock();
            trigger.GetComponent<Level007Trigger>().CheckHeads();
        }
    }

    void OnTriggerExit(Collider trigger)
    {
        if (!isUsed)
        {
            OpenLock();
            trigger.GetComponent<Level007Trigger>().CheckHeads();
        }
    }

    /// <summary>
    /// This swaps the closed sprite out and the open sprite in. The IsOpen flag is what
    /// Level007Trigger.CheckHeads reads.
    /// </summary>
    void OpenLock()
    {
        if (!IsOpen)
        {
            IsOpen = true;
            isUsed = true;

            closeHead.DOFade(0f, 0.2f);
            openHead.DOFade(1f, 0.3f);
        }
    }
}
