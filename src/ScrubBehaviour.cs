/*
 * Base class for rub-to-reveal objects that measures scrubbing in time, not distance. Drag frames
 * in which the pointer moved add time-scaled progress, and once progress reaches one the object
 * deactivates itself and calls the subclass's OnScrubbed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class ScrubBehaviour : MonoBehaviour, IDragHandler, IBeginDragHandler
{
    private Vector2 currentPosition;
    private float scrubProgress;

    public string scrubSound;
    public float scrubSpeed = 1.0f;
    public bool active = true;

    void Awake()
    {
        scrubProgress = 0.0f;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (active)
        {
            currentPosition = eventData.position;
            if (scrubSound != null)
                AudioManager.Instance.PlaySound(scrubSound);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (active)
        {
            // Pointer moves of 0.1 screen units or less are treated as holding still and add
            // nothing.
            if (Vector2.Distance(currentPosition, eventData.position) > 0.1f)
            {
                // Progress grows by time, not by distance. At scrubSpeed 0.5 and 60 frames per
                // second, about 120 moving drag events are needed.
                scrubProgress += scrubSpeed * Time.deltaTime;

                if (scrubProgress >= 1.0f)
                {
                    // Cleared before the callback so OnScrubbed runs once. Progress is never
                    // reset, so re-setting active makes the next moving drag fire again.
                    active = false;
                    OnScrubbed();
                }
            }

            currentPosition = eventData.position;
        }
    }

    public abstract void OnScrubbed();
}
