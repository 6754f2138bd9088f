using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Button that passes its value to the controller; it plays its own click sound only when the sound
/// state is ON.
/// </summary>
public class Level044Button : MonoBehaviour, IPointerClickHandler
{
    public string value;
    public Level044ButtonController btnController;
    public TutorialStar star;

    AudioSource audioSource;

    private void Start()
    {
        star.Show();
        audioSource = GetComponent<AudioSource>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (PreferencesManager.Instance.GetSoundState() == SoundState.ON)
            audioSource.Play();
        btnController.PutValue(value);
    }
}
