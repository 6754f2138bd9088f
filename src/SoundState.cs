/// <summary>
/// Состояние звука игры
/// </summary>
public enum SoundState {
    ON,
    OFF
}
