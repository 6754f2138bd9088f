/*
 * Flips a sand clock between two states on click. Each click shakes the clock, then turns it to
 * 180 or back to 0 degrees while cross-fading its two sprites. The new state is stored when the
 * turn ends, and only then does the controller recheck all clocks. Clicks do nothing once the
 * controller reports completion.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level121SandClock : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer secondClock;

    public int validRotationState;

    public int rotationState = 0;

    public Level121ClockController controller;

    private SpriteRenderer firstClock;

    private void Start()
    {
        firstClock = GetComponent<SpriteRenderer>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!controller.IsComplete)
        {
            AudioManager.Instance.PlaySound("Tap");
            // Completing running tweens on this transform fires their callbacks, including a
            // pending turn's, before the new shake starts.
            transform.DOKill(true);
            transform.DOShakeScale(0.2f, 0.2f).OnComplete(() =>
            {
                RotateClock();
            });
        }
    }

    /// <summary>
    /// Compares the integer state only. RotateClock writes just 0 or 1.
    /// </summary>
    public bool IsValidRotation()
    {
        if (validRotationState.Equals(rotationState))
        {
            return true;
        }
        return false;
    }

    private void RotateClock()
    {
        // Finishes a turn still running, so its state is set before this turn reads it.
        transform.DOKill(true);
        AudioManager.Instance.PlaySound("AxeHit");
        if (rotationState == 0)
        {
            transform.DORotate(new Vector3(0, 0, 180), 0.4f).OnComplete(() =>
            {
                rotationState = 1;
                controller.CheckClocks();
            });
            // The sprite swap starts 0.2 s into the 0.4 s turn, so the clocks switch mid-rotation.
            secondClock.DOFade(1, 0.15f).SetDelay(0.2f);
            firstClock.DOFade(0, 0.2f).SetDelay(0.2f);
        }
        else
        {
            transform.DORotate(new Vector3(0, 0, 0), 0.4f).OnComplete(() =>
            {
                rotationState = 0;
                controller.CheckClocks();
            });
            secondClock.DOFade(0, 0.2f).SetDelay(0.2f);
            firstClock.DOFade(1, 0.15f).SetDelay(0.2f);
        }
    }
}
