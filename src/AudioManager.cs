using UnityEngine;

/// <summary>
/// Проигрывает звуки игры по имени
/// </summary>
public class AudioManager : MonoBehaviour {

    public static AudioManager Instance { get; private set; }

    //звуки игры, их находят по имени клипа
    public AudioClip[] sounds;

    private AudioSource source;

    /// <summary>
    /// Only the first instance to wake becomes Instance.
    /// </summary>
    private void Awake() {
        if (Instance == null)
            Instance = this;
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays the clip of that name once, unless the sound is off. A name with no clip plays
    /// nothing.
    /// </summary>
    public void PlaySound(string soundName) {
        if (!SoundsEnbled())
            return;
        foreach (AudioClip clip in sounds) {
            if (clip.name == soundName) {
                source.PlayOneShot(clip);
                return;
            }
        }
    }

    /// <summary>
    /// проверяет включен ли звук
    /// </summary>
    public bool SoundsEnbled() {
        return PreferencesManager.Instance.GetSoundState() == SoundState.ON;
    }

    /// <summary>
    /// Turns the sound off or on; the state is saved, so it holds after a restart.
    /// </summary>
    public void ToggleMute() {
        PreferencesManager.Instance.SetSoundState(SoundsEnbled() ? SoundState.OFF : SoundState.ON);
    }
}
