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
}
