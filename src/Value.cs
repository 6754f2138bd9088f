using UnityEngine;

/// <summary>
/// Хранит введенное значение для игрока
/// </summary>
public class Value : MonoBehaviour {
    //необходимое значение для победы
    public string validValue;
    //событие вызывающиеся при вводе необходимого значения
    public EngineEvent onComplete;
    //событие вызывается когда неправильное введенное значение
    public EngineEvent notCorrectValue;
    //событие вызывается когда игрок ввел кусок необходимого значения
    public EngineEvent onPutValidValue;

    //текущее введенное значение
    private string currentValue;

    protected bool isMute;

    /// <summary>
    /// The events are created in Awake, so handlers can be added from Start onward.
    /// </summary>
    private void Awake() {
        onComplete = new EngineEvent();
        notCorrectValue = new EngineEvent();
        onPutValidValue = new EngineEvent();
    }

    /// <summary>
    /// Еще одно значение
    /// </summary>
    /// <param name="value"></param>
    public void PutValue(string value) {
        // Adding to a null string in C# gives just the new part, so the first call needs no
        // set-up.
        currentValue += value;
        // A value that is too long or is not a prefix of validValue resets the input. With "123",
        // "1" and "12" fire onPutValidValue, "13" resets, and "123" completes.
        if (currentValue.Length > validValue.Length) {
            NotCorrect();
        }
        else if (!validValue.Substring(0, currentValue.Length).Equals(currentValue)) {
            NotCorrect();
        }
        else {
            if (onPutValidValue != null)
                onPutValidValue.Execute();
            
            if (validValue.Equals(currentValue)) {
                onComplete.Execute();
                // Completion fires onComplete and then disables the component.
                enabled = false;
            }
        }
    }

    private void NotCorrect() {
        // isMute only silences the error sound; the reset and the event still happen.
        if (!isMute)
            AudioManager.Instance.PlaySound("Error");
        currentValue = string.Empty;
        notCorrectValue.Execute();
    }

    /// <summary>
    /// Отчистить значение
    /// </summary>
    public void ClearCurrentValue() {
        currentValue = string.Empty;
    }
}
