using UnityEngine;
using GameAnalyticsSDK;

public class UIMoreGameWindow : UIWindow {
    public void OpenOtherGame(string link) {
        Application.OpenURL("market://" + link);
    }
    public void SendGAEvent(string gameTitle)
    {
        // The game title is used directly as the design event id.
        GameAnalytics.NewDesignEvent(gameTitle);
    }
}
