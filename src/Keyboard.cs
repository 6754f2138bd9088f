using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A code lock: a click opens the keypad for it, and the right code typed there passes the level.
/// </summary>
public class Keyboard : MonoBehaviour, IPointerClickHandler {

    //правильный код
    public string code;
    //контроллер уровня
    public LocationController controller;
    //событие вызывается при нажатии на клавиатуру
    public EngineEvent onClick;

    /// <summary>
    /// The event is created in Awake, so subclasses can add to it in their own Start.
    /// </summary>
    private void Awake() {
        onClick = new EngineEvent();
    }

    /// <summary>
    /// Runs onClick, then opens the keypad for this keyboard.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData) {
        onClick.Execute();
        UIKeyboardController.Instance.ShowKeyboard(this);
    }

    /// <summary>
    /// The keypad calls it when the right code is typed; the base completes the level.
    /// </summary>
    public virtual void OnCorrectPassword() {
        controller.CompleteLevel();
    }
}
