/*
 * Drum the player taps. It forwards its value to the controller only while input is accepted, and
 * gives sound and a shake both for taps and for pattern playback.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;


public class Level061Tamtam : MonoBehaviour, IPointerClickHandler
{
    public string value;
    public Level061ButtonController btnController;
    public TutorialStar star;

    private AudioSource audioSource;

    private void Start()
    {
        star.Show();

        audioSource = GetComponent<AudioSource>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (btnController.IsActive)
        {
            MakeSound();
            btnController.PutValue(value);
        }
    }

    public void MakeSound()
    {
        // Completing any shake in progress restores the scale before the next shake, so quick
        // repeated beats don't leave the drum distorted.
        transform.DOKill(true);
        // The AudioSource plays only when sound is switched on; the shake happens either way.
        if (PreferencesManager.Instance.GetSoundState() == SoundState.ON)
            audioSource.Play();

        transform.DOShakeScale(0.2f, 0.2f, 10, 90, true);
    }
}
