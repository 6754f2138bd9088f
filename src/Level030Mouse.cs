/*
 * Clicking a mouse clears its hint and swaps it to the tank's moving sprite. It then shrinks the
 * mouse, flies it to the tank's parent position and reports it to the tank.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level030Mouse : MonoBehaviour, IPointerClickHandler
{
    public Level030Tank tankController;
    public TutorialStar star;

    private void Start()
    {
        star.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        star.Complete();

        AudioManager.Instance.PlaySound("Mouse");

        // The collider goes off at once, so the same mouse takes no further clicks and is counted
        // once.
        GetComponent<Collider2D>().enabled = false;
        GetComponent<SpriteRenderer>().sprite = tankController.spriteOnMove;

        transform.DOScale(0.7f, 0.1f).SetEase(Ease.InOutExpo).OnComplete(() =>{
            tankController.AddedMouse();
        });
        transform.DOMove(tankController.transform.parent.position, 0.5f);
        transform.DOScale(0f, 0.2f).SetDelay(0.3f);

        this.enabled = false;
    }
}
