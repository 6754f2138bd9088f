using UnityEngine;

/// <summary>
/// Opens and closes the game's windows; one window is open at a time.
/// </summary>
public class UIManager : MonoBehaviour {

    /// <summary>
    /// The menu's pages, as UIPage marks them; no script reads their values.
    /// </summary>
    public enum Page {
    }

    public static UIManager Instance { get; private set; }

    //окна игры, их находят по имени объекта
    public UIWindow[] windows;
    //окно других игр
    public UIMoreGameWindow moreGamesWindow;
    //окно персонажа с подсказкой
    public UICharacterWindow characterWindow;

    //открытое окно
    private UIWindow currentWindow;

    /// <summary>
    /// Only the first instance to wake becomes Instance; it initializes the windows.
    /// </summary>
    private void Awake() {
        if (Instance == null)
            Instance = this;
        foreach (UIWindow window in windows)
            window.Initialize();
    }

    /// <summary>
    /// Opens the window whose object has that name, in place of the open one.
    /// </summary>
    public void ShowWindow(string windowName) {
        foreach (UIWindow window in windows) {
            if (window.name == windowName) {
                Open(window);
                return;
            }
        }
    }

    /// <summary>
    /// Closes the open window, if one is still open.
    /// </summary>
    public void CloseWindow() {
        UIWindow window = currentWindow;
        currentWindow = null;
        if (window != null && window.gameObject.activeSelf)
            window.Close();
    }

    public void OpenMoreGamesWindow() {
        Open(moreGamesWindow);
    }

    /// <summary>
    /// Показать персонажа с сообщением
    /// </summary>
    public void ShowCharacterWindow(Vector2 characterPosition, Vector2 messagePosition, string label, UICharacterPages page) {
        HideCurrent();
        currentWindow = characterWindow;
        characterWindow.ShowCharacter(characterPosition, messagePosition, label, page);
    }

    /// <summary>
    /// The window's object is activated before Show, so a window whose Show only sets its pages
    /// still appears.
    /// </summary>
    private void Open(UIWindow window) {
        HideCurrent();
        currentWindow = window;
        window.gameObject.SetActive(true);
        window.Show();
    }

    private void HideCurrent() {
        if (currentWindow != null && currentWindow.gameObject.activeSelf)
            currentWindow.Hide();
    }
}
