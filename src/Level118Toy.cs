/*
 * A click plays a sound and disables the collider so it works once. It grows and fades the toy
 * over 0.5 s, then activates the snow.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level118Toy : MonoBehaviour, IPointerClickHandler
{
    public Level118Snow snow;

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Coin");

        GetComponent<Collider2D>().enabled = false;

        transform.DOScale(1.2f, 0.5f);

        GetComponent<SpriteRenderer>().DOFade(0, 0.5f).OnComplete(
        delegate()
        {
            snow.Activate();
        });
    }
}
