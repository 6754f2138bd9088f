/*
 * Releases one apple at a time and lets the player tilt the device to roll it down. A click makes
 * it a dynamic body and opens its partition. Update pushes it by the accelerometer, and once it
 * drops below local y -1.5, it is parked at its plate slot and the plate checks all apples.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level124Apple : MonoBehaviour, IPointerClickHandler
{
    public bool IsActive { get; private set; } = false;

    public bool IsComplete { get; private set; } = false;

    public Collider2D partition;

    public float xPos;

    public Level124Plate plate;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Plate.IsBusy blocks the click while another apple is active but not finished.
        if (!IsActive && !IsComplete && !plate.IsBusy())
        {
            AudioManager.Instance.PlaySound("Bell");
            GetComponent<CircleCollider2D>().radius = 0.17f;
            Activate(true);
            partition.enabled = false;
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        }
    }

    private void Update()
    {
        if (IsActive)
        {
            // Tilt on each axis is scaled by 1.5 and applied as force every frame while active.
            var move = new Vector3(Input.acceleration.x * 1.5f, Input.acceleration.y * 1.5f, 0);
            GetComponent<Rigidbody2D>().AddForce(move);

            if (transform.localPosition.y < -1.5f)
            {
                // Clearing IsActive in this block stops it from running again, and the static body
                // stops physics during the slot tween.
                IsComplete = true;
                partition.enabled = true;
                Activate(false);
                GetComponent<Collider2D>().enabled = false;
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

                transform.DOLocalMove(new Vector3(xPos, -2.1f, 0), 0.5f).OnComplete(() => {
                    AudioManager.Instance.PlaySound("AxeHit");
                    plate.CheckApples();
                });
            }
        }
    }

    public void Activate(bool active)
    {
        IsActive = active;
    }
}
