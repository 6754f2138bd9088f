/*
 * Plays the tap sound, closes the current window, then returns to the menu.
 */
using UnityEngine;

public class UILastLevelWindow : UIWindow {
    public void OnMenuClick() {
        AudioManager.Instance.PlaySound("Tap");
        UIManager.Instance.CloseWindow();
        GameManager.Instance.BackToMenu();
    }
}
