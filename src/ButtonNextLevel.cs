/*
 * Loops an effect transform along a fixed local path and turns a click into a request to load the
 * next level. On click it plays a sound, disables its own collider and asks GameManager for the
 * level after the one reported by the parent's LocationController.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ButtonNextLevel : MonoBehaviour, IPointerClickHandler
{
    public Transform effect;
    /// <summary>
    /// Fetched from the parent in Start, so this button must sit directly under the object that
    /// carries the LocationController.
    /// </summary>
    private LocationController controller;

    void Start()
    {
        controller = transform.parent.GetComponent<LocationController>();

        Vector3[] path = new Vector3[13];

        path[0].Set(0.2f, 0.25f, -0.1f);
        path[1].Set(0.02f, 0.43f, -0.1f);
        path[2].Set(-0.15f, 0.25f, -0.1f);
        path[3].Set(-0.34f, 0.02f, -0.1f);
        path[4].Set(-0.12f, 0.02f, -0.1f);
        path[5].Set(-0.18f, -0.15f, -0.1f);
        path[6].Set(-0.24f, -0.37f, -0.1f);
        path[7].Set(-0.24f, -0.43f, -0.1f);
        path[8].Set(0.24f, -0.43f, -0.1f);
        path[9].Set(0.24f, -0.37f, -0.1f);
        path[10].Set(0.2f, -0.15f, -0.1f);
        path[11].Set(0.16f, 0.02f, -0.1f);
        path[12].Set(0.39f, 0.02f, -0.1f);

        // The whole 13-point path takes 1 second with straight segments, and SetLoops(-1) repeats
        // it forever.
        effect.DOLocalPath(path, 1.0f, PathType.Linear, PathMode.Full3D, 10).SetLoops(-1).SetEase(Ease.Linear);
    }

    #region IPointerClickHandler implementation
    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound("Wind");
        // Turning the collider off stops a second click from requesting the load again.
        GetComponent<Collider2D>().enabled = false;
        // A level ID of 4 requests level 5.
        GameManager.Instance.LoadLevel(controller.GetLevelID() + 1);   
    }
    #endregion
}
