using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Отвечает за изменение состояния иконки для кнопки без звука/со звуком
/// </summary>
public class UIMuteButton : MonoBehaviour {
    //спрайты для кнопки
    public Sprite onBtnSprite;
    public Sprite offBtnSprite;
    //куда будут подставляться соответсвующие спрайты
    public Image muteIcon;

    /// <summary>
    /// Syncs the icon with the stored sound state when the button first appears.
    /// </summary>
    void Start() {
        UpdateMuteIconState();
    }

    /// <summary>
    /// обновить иконку кнопки в зависимости от текущего состояния звука игры
    /// </summary>
    public void UpdateMuteIconState() {
        //если звук включен
        if (AudioManager.Instance.SoundsEnbled()) {
            //поставить иконку звука
            muteIcon.sprite = onBtnSprite;
        }
        else { //если выключен
            //поставить иконку без звука
            muteIcon.sprite = offBtnSprite;
        }
    }

    /// <summary>
    /// меняет значение IsMute в AudioManager на противоположное значение
    /// </summary>
    public void ToggleState() {
        AudioManager.Instance.ToggleMute();
    }

    /// <summary>
    /// метод вызывается при нажатии на кнопку
    /// </summary>
    public void OnMuteClick() {
        // The mute state is toggled before the icon refresh, so the icon always shows the new
        // state.
        ToggleState();
        AudioManager.Instance.PlaySound("Tap");
        UpdateMuteIconState();
    }
}
