/*
 * A clickable sign that fades its glow in and then hands its value string to the shared
 * Level113Value. HideGlow(true) only turns off the collider and leaves the glow showing.
 * HideGlow(false) kills the running tweens, completing them first, and then fades the glow out.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level113Sign : MonoBehaviour, IPointerClickHandler
{
    public Level113Value valueController;
    public string value;
    public TutorialStar star;

    private SpriteRenderer rend;
    
    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        star.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Tamtam");
        rend.DOFade(1, 0.3f).OnComplete(() =>
        {
            valueController.PutValue(value);
        });
    }

    public void HideGlow(bool isDeactivateCollider)
    {
        if (isDeactivateCollider)
        {
            GetComponent<Collider2D>().enabled = false;
        }
        else
        {
            // Passing true completes a fade-in that is still running, including its OnComplete
            // callback, before the fade-out begins.
            rend.DOKill(true);
            rend.DOFade(0, 0.3f);
        }
    }
}
