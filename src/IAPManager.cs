using System;
using UnityEngine;

/// <summary>
/// Buys coin packs through the store; the coins are credited only when the store says the purchase
/// is paid.
/// </summary>
public class IAPManager : MonoBehaviour {

    //названия пакетов монет в магазине
    public string[] productNames;
    //количество монет в каждом пакете
    public int[] productCoins;

    /// <summary>
    /// Купить пакет монет
    /// </summary>
    public void BuyProduct(string productName) {
        int index = Array.IndexOf(productNames, productName);
        if (index < 0)
            return;
        Billing.Purchase(productName, (product, paid) => {
            if (paid)
                AddCoins(productCoins[index]);
        });
    }

    /// <summary>
    /// Adds the coins and shows the new balance wherever it is shown.
    /// </summary>
    private void AddCoins(int coins) {
        PreferencesManager.Instance.SetBalance(PreferencesManager.Instance.GetBalance() + coins);
        foreach (UIBalance balance in FindObjectsOfType<UIBalance>())
            balance.UpdateBalance();
    }
}
