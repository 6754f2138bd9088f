/*
 * A colour button that flashes its colour with a sound and passes its value to the controller on
 * click. Clicks are ignored while it is flashing or while the controller's IsActive is set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level106Button : MonoBehaviour, IPointerClickHandler
{
    public Color32 color;

    public Level106Value valueController;

    public string value;

    public TutorialStar star;

    AudioSource sound;

    bool isBusy;
    void Awake()
    {
        rend = GetComponent<SpriteRenderer>();
        sound = GetComponent<AudioSource>();
    }

    SpriteRenderer rend;

    public void OnPointerClick(PointerEventData eventData)
    {
        if(!isBusy && !valueController.IsActive)
        {
            ChangeColor();
            valueController.PutValue(value);
        }
    }

    /// <summary>
    /// Fades to the colour over 0.1 s, holds 0.2 s, then fades back over 0.1 s. isBusy covers the
    /// whole 0.4 s, so a call during a flash is dropped; the password replay also flashes through
    /// here.
    /// </summary>
    public void ChangeColor()
    {
        if(!isBusy)
        {
            isBusy = true;
            sound.Play();
            rend.DOColor(color, 0.1f).OnComplete(() =>
            {
                rend.DOColor(Color.white, 0.1f).SetDelay(0.2f).OnComplete(() => { isBusy = false; });
            });
        }
    }
}
