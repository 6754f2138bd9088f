/*
 * A one-shot apple. Clicking it completes its hint, plays a tap, shakes it and fades it fully
 * opaque. It then disables its collider and component so further clicks do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;


public class Level011Apple : MonoBehaviour, IPointerClickHandler
{
    public TutorialStar starApple;

    void Start()
    {
        starApple.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starApple.Complete();

        AudioManager.Instance.PlaySound("Tap");
        transform.DOShakeScale(0.4f, 0.2f, 10, 90, true);
        GetComponent<SpriteRenderer>().DOFade(1f, 0.5f);
        GetComponent<Collider2D>().enabled = false;
        enabled = false;
    }
}
