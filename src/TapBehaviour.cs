/*
 * Base class that forwards the screen position of each pointer click to the subclass's OnTap.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class TapBehaviour : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        OnTap(eventData.position);
    }

    public abstract void OnTap(Vector2 tapPosition);
}
