using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The keypad that a Keyboard opens: the keys typed are checked against that keyboard's code.
/// </summary>
public class UIKeyboardController : MonoBehaviour {

    public static UIKeyboardController Instance { get; private set; }

    //панель с кнопками, скрыта пока клавиатура не открыта
    public GameObject keyboardPanel;
    //поле, где видны введенные цифры
    public Text inputText;

    //клавиатура, для которой открыта панель
    private Keyboard keyboard;
    //введенный код
    private string input = "";

    /// <summary>
    /// Only the first instance to wake becomes Instance.
    /// </summary>
    private void Awake() {
        if (Instance == null)
            Instance = this;
    }

    /// <summary>
    /// Opens the keypad for the keyboard with an empty input.
    /// </summary>
    public void ShowKeyboard(Keyboard keyboard) {
        this.keyboard = keyboard;
        SetInput("");
        keyboardPanel.SetActive(true);
    }

    /// <summary>
    /// Закрывает клавиатуру и забывает введенное
    /// </summary>
    public void HideKeyboard() {
        keyboard = null;
        SetInput("");
        keyboardPanel.SetActive(false);
    }

    /// <summary>
    /// A key button calls it with its digit. Once as many keys as the code has are typed, the right
    /// code closes the keypad and calls the keyboard's OnCorrectPassword; a wrong one plays the
    /// error sound and clears the input.
    /// </summary>
    public void OnKeyClick(string key) {
        if (keyboard == null)
            return;
        AudioManager.Instance.PlaySound("Tap");
        SetInput(input + key);
        if (input.Length < keyboard.code.Length)
            return;
        if (input == keyboard.code) {
            Keyboard solved = keyboard;
            HideKeyboard();
            solved.OnCorrectPassword();
        } else {
            AudioManager.Instance.PlaySound("Error");
            SetInput("");
        }
    }

    private void SetInput(string value) {
        input = value;
        inputText.text = value;
    }
}
