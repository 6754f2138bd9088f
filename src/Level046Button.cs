/*
 * A button that steps through the controller's sprites on each click, shakes, plays a tap, and
 * asks the controller to check whether every button matches its valid state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level046Button : MonoBehaviour, IPointerClickHandler
{
    public int state;
    public int validState;
    public Level046ButtonController controller;
    public SpriteRenderer pic;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!controller.isComplete)
        {
            // Cycles through sprite indexes. With 3 sprites, state goes 0, 1, 2, then back to 0.
            if (state < controller.sprites.Length - 1)
            {
                state++;
            }
            else
            {
                state = 0;
            }

            ChangeSprite();
        }
    }

    void ChangeSprite()
    {
        AudioManager.Instance.PlaySound("Tap");
        transform.DOShakeScale(0.2f, 0.2f, 10, 90f);
        pic.sprite = controller.sprites[state];
        controller.CheckButtons();
    }

    public bool IsValid()
    {
        if (state.Equals(validState))
            return true;
        return false;
    }
}
