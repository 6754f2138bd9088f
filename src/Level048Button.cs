/*
 * A final button that beeps, completes the level, disables its collider against further clicks,
 * completes its tutorial star and disables this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level048Button : MonoBehaviour, IPointerClickHandler
{
    public LocationController controller;
    public TutorialStar starButton;

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Beep");
        controller.CompleteLevel();
        GetComponent<Collider2D>().enabled = false;
        starButton.Complete();
        enabled = false;
    }
}
