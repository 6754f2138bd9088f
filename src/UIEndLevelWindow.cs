/*
 * Plays the tap sound and returns to the menu from the end-of-level window.
 */
using UnityEngine;

public class UIEndLevelWindow : UIWindow {
    public void OnMenuClick() {
		Debug.Log("close");
        AudioManager.Instance.PlaySound("Tap");
        GameManager.Instance.BackToMenu();
    }
}
