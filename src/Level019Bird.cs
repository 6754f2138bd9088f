/*
 * A tappable bird that crossfades from its silent sprite to its singing sprite and back, plays a
 * bird sound and passes its value string to birdController.PutValue. isScreem lets one tap count
 * per song.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;

public class Level019Bird : MonoBehaviour, IPointerClickHandler
{
    #region PUBLIC_VARS

    public string value;
    public Level019BirdController birdController;
    public SpriteRenderer silentBird;
    public SpriteRenderer singingBird;
    public TutorialStar star;

    #endregion PUBLIC_VARS

    #region PRIVATE_VARS

    private bool isScreem;

    #endregion PRIVATE_VARS

    #region UNITY_CALLS

    void Start()
    {
        star.Show();
    }

    #endregion UNITY_CALLS

    #region INTERFACE_METHODS

    public void OnPointerClick(PointerEventData eventData)
    {
        // isScreem stays true from the tap until the fade back ends, about 1.2 s (0.6 + 0.6). Taps
        // in that time are ignored and send no value.
        if (!isScreem)
        {
            star.Complete();
            isScreem = true;
            ScreemBird();
            AudioManager.Instance.PlaySound("Bird");
            birdController.PutValue(value);
        }
    }

    #endregion INTERFACE_METHODS

    #region MY_METHODS

    private void ScreemBird()
    {
        // The singing sprite fades in as the silent one starts fading out. Once the silent fade
        // ends, the reverse crossfade runs, and only its end clears isScreem.
        silentBird.DOFade(0f, 0.6f).OnStart(() =>
        {
            singingBird.DOFade(1f, 0.4f);
        })
            .OnComplete(() =>
            {
                singingBird.DOFade(0f, 0.6f).OnStart(() =>
                {
                    silentBird.DOFade(1f, 0.4f);
                })
                    .OnComplete(() =>
                    {
                        isScreem = false;
                    });
            });
    }

    #endregion MY_METHODS
}
