/*
 * Plays the tap sound and asks the purchase manager to buy the named product.
 */
using UnityEngine;

public class UIShopItem : MonoBehaviour {
    public void Purchase(string productName) {
        AudioManager.Instance.PlaySound("Tap");
        GameManager.Instance.GetIAPManager().BuyProduct(productName);
    }
}
