/*
 * A button of a code lock. A tap lights it, makes it count once and sends its value string to the
 * controller. HideButton dims it again and makes it tappable only after the fade ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level022Button : MonoBehaviour, IPointerClickHandler
{
    #region PUBLIC_VARS

    public Level022ButtonController btnController;
    public string value;
    public TutorialStar star;

    #endregion PUBLIC_VARS

    #region PRIVATE_VARS

    private SpriteRenderer btn;

    #endregion PRIVATE_VARS

    #region UNITY_CALLS

    void Start()
    {
        // Cached here for ShowButton and HideButton.
        btn = GetComponent<SpriteRenderer>();

        star.Show();
    }

    #endregion UNITY_CALLS

    #region INTERFACE_METHODS

    public void OnPointerClick(PointerEventData eventData)
    {
        star.Complete();
        
        ShowButton();

        btnController.PutValue(value);
    }

    #endregion INTERFACE_METHODS

    #region MY_METHODS
    
    public void ShowButton()
    {
        AudioManager.Instance.PlaySound("Tap");
        // With the collider off, a second tap cannot send the same value again until HideButton
        // re-enables it.
        GetComponent<Collider2D>().enabled = false;
        btn.DOFade(1, 0.5f);
        transform.DOShakeScale(0.3f, 0.1f, 10, 90, true);
    }

    public void HideButton()
    {
        btn.DOFade(0, 0.5f).OnComplete(() =>
        {
            GetComponent<Collider2D>().enabled = true;
        });
    }

    #endregion MY_METHODS
}
