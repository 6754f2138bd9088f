using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level071CompassBtn : MonoBehaviour, IPointerClickHandler
{
    public Level071CompassController controller;
    public string value;
    public TutorialStar star;

    private void Start()
    {
        star.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored once the code is solved, so no values are added after completion.
        if (!controller.IsComplete)
        {
            star.Complete();
            // Finishing any running tween first stops overlapping scale tweens on rapid taps.
            transform.DOKill(true);
            AudioManager.Instance.PlaySound("Tap");
            transform.DOScale(1, 0.1f).OnComplete(() =>
            {
                transform.DOScale(1.1f, 0.05f);
                // The value is passed only after the press animation, so the code checks lag the
                // tap by 0.1 seconds; a press that ends after the code is solved passes nothing.
                if (!controller.IsComplete)
                {
                    controller.PutValue(value);
                }
            });
        }
    }
}
