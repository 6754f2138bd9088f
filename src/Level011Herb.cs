/*
 * A one-shot herb. Clicking it completes its hint, shakes it and, after 0.1 s, slides it to a
 * fixed local position. It then disables its collider and component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level011Herb : MonoBehaviour, IPointerClickHandler
{
    public TutorialStar starHerb;

    void Start()
    {
        starHerb.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starHerb.Complete();
        transform.DOShakeScale(0.3f, 0.2f, 10, 90, true);
        transform.DOLocalMove(new Vector3(0.421f, 2.871f, -0.02f), 0.5f).SetDelay(0.1f);

        AudioManager.Instance.PlaySound("Tap");
        GetComponent<Collider2D>().enabled = false;
        enabled = false;
    }
}
