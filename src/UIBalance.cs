using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's coins, which PreferencesManager keeps.
/// </summary>
public class UIBalance : MonoBehaviour {

    //поле с количеством монет
    public Text balanceText;

    public int GetBalance() {
        return PreferencesManager.Instance.GetBalance();
    }

    /// <summary>
    /// Takes the coins and shows the new balance.
    /// </summary>
    public void MinusBalance(int value) {
        PreferencesManager.Instance.SetBalance(GetBalance() - value);
        UpdateBalance();
    }

    /// <summary>
    /// Показать текущее количество монет
    /// </summary>
    public void UpdateBalance() {
        balanceText.text = GetBalance().ToString();
    }
}
