/*
 * Lets the key slide under device tilt until it drops below a set height. It then freezes the
 * key's physics, animates it into place and turns on its Entity and box collider so it can be
 * dragged.
 */
using UnityEngine;
using DG.Tweening;

public class Level028Key : MonoBehaviour
{
    public TutorialStar starKey;

    private bool isComplete;

    private void Update()
    {
        if (!isComplete)
        {
            // Tilt is scaled by 1.5 and applied every frame, so a full 1g tilt along x pushes with
            // a force of 1.5.
            Vector3 dir = new Vector3(Input.acceleration.x * 1.5f, Input.acceleration.y * 1.5f, 0);
            GetComponent<Rigidbody2D>().AddForce(dir);

            if (transform.localPosition.y < -1.25f)
            {
                // This is set first so the block runs only once, and switching to kinematic with
                // the polygon collider off stops any further physics on the key.
                isComplete = true;
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                GetComponent<PolygonCollider2D>().enabled = false;

                transform.DOLocalMoveY(-2.2f, 0.5f);
                transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.3f).SetDelay(0.1f);
                transform.DORotate(new Vector3(0, 0, 0), 0.5f).OnComplete(() => {
                    AudioManager.Instance.PlaySound("Blow");
                    starKey.Show();
                    transform.DOShakeScale(0.2f, 0.1f, 10, 90, true);
                    GetComponent<Entity>().enabled = true;
                    GetComponent<BoxCollider2D>().enabled = true;
                });
            }
        }
    }
}
