/*
 * Code button: while the controller is active, a tap shakes it, tints it pale yellow and passes
 * its value to the controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level074Button : MonoBehaviour, IPointerClickHandler
{
    public Level074ButtonController btnController;
    public string value;
    public TutorialStar star;

    public SpriteRenderer rend { get; private set; }

    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        star.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (btnController.IsActive)
        {
            // Completing earlier tweens first lets fast repeated taps start from the finished
            // scale and color.
            transform.DOKill(true);
            AudioManager.Instance.PlaySound("Tap");
            transform.DOShakeScale(0.2f, 0.2f, 10, 90, true);
            rend.DOKill(true);
            ChangeColor(new Color(1, 1, 0.6f));
            btnController.PutValue(value);
        }
    }

    public void ChangeColor(Color color)
    {
        rend.color = color;
    }
}
