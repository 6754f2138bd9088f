/*
 * One of two flies that must be active at the same time. Pressing a fly activates it with sound, a
 * shake, dust and a wing animation, then asks the controller to check both flies. Releasing it
 * schedules deactivation 1 s later. The pair therefore has to overlap: press the second fly while
 * the first is held, or within a second of letting it go.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level009Fly : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public ParticleSystem dustParticles;
    public SpriteRenderer dust;
    public Animator animator;
    public Transform wing;
    public Level009FlyController flyersController;

    public bool IsActive { get; private set; }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses are ignored once the fly is active or the controller has finished.
        if (IsActive || flyersController.IsComplete) return;

        AudioManager.Instance.PlaySound("Magic");
        transform.DOShakeScale(0.3f, 0.1f, 10, 90, true);
        IsActive = true;
        dustParticles.Play();

        dust.DOFade(1f, 0.5f);
        animator.enabled = true;

        animator.PlayInFixedTime("Wing", 0, Mathf.NegativeInfinity);
        flyersController.CheckFlyers();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Invoke("DeactiveFly", 1f);
    }

    private void DeactiveFly()
    {
        // IsComplete is checked again because the controller may have finished during the 1 s
        // wait, and the flies must then stay active.
        if (IsActive && !flyersController.IsComplete)
        {
            AudioManager.Instance.PlaySound("Tap");
            IsActive = false;
            dustParticles.Stop();

            dust.DOFade(0f, 0.5f);
            animator.enabled = false;
            // With the animator off, the wing is tweened back to zero rotation by hand.
            wing.DORotate(Vector3.zero, 0.5f);
        }
    }
}
