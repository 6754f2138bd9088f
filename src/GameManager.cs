using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Загружает уровни и меню; живет между сценами
/// </summary>
public class GameManager : MonoBehaviour {

    public static GameManager Instance { get; private set; }

    //количество уровней в игре
    public int maxLevels = 125;

    //контроллер текущего уровня, его задает сам уровень
    public LocationController currentLocationController;

    //сцена меню
    public string menuScene = "Menu";

    //страница игры в магазине приложений
    public string storePage = "";

    /// <summary>
    /// The object that holds the managers outlives scene loads. Only the first instance to wake
    /// becomes Instance.
    /// </summary>
    private void Awake() {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Loads the scene of the level: level 7 is the scene "Level007".
    /// </summary>
    public void LoadLevel(int levelId) {
        SceneManager.LoadScene(string.Format("Level{0:D3}", levelId));
    }

    public void RestartLevel() {
        LoadLevel(currentLocationController.id);
    }

    public void BackToMenu() {
        SceneManager.LoadScene(menuScene);
    }

    /// <summary>
    /// Opens the game's page in the app store, to rate it.
    /// </summary>
    public void Rate() {
        Application.OpenURL(storePage);
    }

    /// <summary>
    /// Opens the share page with a link to the game's page in the app store.
    /// </summary>
    public void GoogleShare() {
        Application.OpenURL("https://plus.google.com/share?url=" + System.Uri.EscapeDataString(storePage));
    }

    /// <summary>
    /// The IAP manager sits beside GameManager.
    /// </summary>
    public IAPManager GetIAPManager() {
        return GetComponent<IAPManager>();
    }
}
