using DG.Tweening;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pause menu with menu, restart, sound, more-games and share buttons.
/// </summary>
public class UIPauseWindow : UIWindow {
    public Image muteIcon;
    public Sprite onBtnSprite;
    public Sprite offBtnSprite;

    public void OnMenuClick() {
        AudioManager.Instance.PlaySound("Tap");
        UIManager.Instance.CloseWindow();
        GameManager.Instance.BackToMenu();
    }

    public void OnRestartClick() {
        AudioManager.Instance.PlaySound("Tap");
        UIManager.Instance.CloseWindow();
        GameManager.Instance.RestartLevel();
        // The keyboard is hidden after the restart, so no keypad stays open on the new attempt.
        UIKeyboardController.Instance.HideKeyboard();
    }

    /// <summary>
    /// обновить иконку кнопки в зависимости от текущего состояния звука игры
    /// </summary>
    public void UpdateMuteIconState() {
        //если звук включен
        if (AudioManager.Instance.SoundsEnbled()) {
            //поставить иконку звука
            muteIcon.transform.DOLocalMoveX(12, 0.3f);
            // The icon slides to x 12 with sound on and to x -12 with sound off, taking 0.3
            // seconds.
            muteIcon.sprite = onBtnSprite;
        }
        else { //если выключен
            //поставить иконку без звука
            muteIcon.transform.DOLocalMoveX(-12, 0.3f);
            muteIcon.sprite = offBtnSprite;
        }
    }

    /// <summary>
    /// метод вызывается при нажатии на кнопку
    /// </summary>
    public void OnMuteClick() {
        // The toggle comes first, so the icon refresh reads the new state.
        AudioManager.Instance.ToggleMute();
        AudioManager.Instance.PlaySound("Tap");
        UpdateMuteIconState();
    }
    public void OpenMoreGamesWindow()
    {
        UIManager.Instance.OpenMoreGamesWindow();
        GameAnalytics.NewDesignEvent("ShowMoreGamesWindow_pauseMenu");
    }
    public void GoogleShare(){
		GameManager.Instance.GoogleShare();
    }
}
