using UnityEngine;

/// <summary>
/// Хранит настройки и прогресс игрока в PlayerPrefs
/// </summary>
public class PreferencesManager : MonoBehaviour {

    /// <summary>
    /// Состояние вибрации
    /// </summary>
    public enum VibrateState {
        NORMAL,
        OFF
    }

    public static PreferencesManager Instance { get; private set; }

    private const string SoundKey = "SoundState";
    private const string VibrateKey = "VibrateState";
    private const string PassKey = "PassState";
    private const string BalanceKey = "Balance";
    private const string BeggarKey = "BeggarShown";
    private const string WalkthroughKey = "Walkthrough";

    /// <summary>
    /// Only the first instance to wake becomes Instance.
    /// </summary>
    private void Awake() {
        if (Instance == null)
            Instance = this;
    }

    /// <summary>
    /// Sound is on until the player turns it off.
    /// </summary>
    public SoundState GetSoundState() {
        return (SoundState)PlayerPrefs.GetInt(SoundKey, (int)SoundState.ON);
    }

    public void SetSoundState(SoundState state) {
        PlayerPrefs.SetInt(SoundKey, (int)state);
    }

    public VibrateState GetVibrateState() {
        return (VibrateState)PlayerPrefs.GetInt(VibrateKey, (int)VibrateState.NORMAL);
    }

    public void SetVibrateState(VibrateState state) {
        PlayerPrefs.SetInt(VibrateKey, (int)state);
    }

    /// <summary>
    /// How many times the level was passed; 0 until it is passed first.
    /// </summary>
    public int GetPassState(int levelId) {
        return PlayerPrefs.GetInt(PassKey + levelId, 0);
    }

    public void SetPassState(int levelId, int state) {
        PlayerPrefs.SetInt(PassKey + levelId, state);
    }

    /// <summary>
    /// The player's coins; none until some are bought.
    /// </summary>
    public int GetBalance() {
        return PlayerPrefs.GetInt(BalanceKey, 0);
    }

    public void SetBalance(int balance) {
        PlayerPrefs.SetInt(BalanceKey, balance);
    }

    /// <summary>
    /// Records that the window asking to rate the game was answered.
    /// </summary>
    public void ShowBeggar() {
        PlayerPrefs.SetInt(BeggarKey, 1);
    }

    /// <summary>
    /// Открыть видео прохождения уровня
    /// </summary>
    public void UnlockWalkthrough(int levelId) {
        PlayerPrefs.SetInt(WalkthroughKey + levelId, 1);
    }

    public bool WalkthroughtUnlocked(int levelId) {
        return PlayerPrefs.GetInt(WalkthroughKey + levelId, 0) == 1;
    }
}
