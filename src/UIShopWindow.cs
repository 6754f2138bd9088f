/// <summary>
/// Refreshes the shown balance each time the shop window becomes enabled.
/// </summary>
public class UIShopWindow : UIWindow {
    public UIBalance balance;

    public override void OnWidgetEnable() {
        balance.UpdateBalance();
    }
}
