/*
 * Offers help on the current level: the help page unlocks and plays a walkthrough video, the pass
 * page skips the level, both paid from the balance and opening the shop when it is too low.
 * UpdateState, run on each enable, shows a loading tab while a connection check runs, then the
 * offline, watch or purchase tab.
 */
using System;
using System.Collections;
using Firebase.Analytics;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public class UIHelpWindow : UIWindow {
    public GameObject tabConnection;
    public GameObject tabWatch;
    public GameObject tabPurchase;
    public GameObject tabLoading;
    public GameObject helpPage;
    public GameObject passPage;
    public UIBalance balance;

    private GameManager gameManager;
    private PreferencesManager prefManager;
    /// <summary>
    /// Prices in balance units; the check is inclusive, so a balance of exactly 120 can skip and
    /// exactly 60 can unlock.
    /// </summary>
    private int skipCosts = 120;
    private int helpCosts = 60;
    private string shopWindowName = "StoreWindow";

    void Start() {
        gameManager = GameManager.Instance;
        prefManager = PreferencesManager.Instance;
    }

    /// <summary>
    /// Any request error counts as offline; the callback runs only after the request finishes, and
    /// the request is disposed after it.
    /// </summary>
    private IEnumerator CheckInternetConnection(Action<bool> action) {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null) {
            action(false);
        } else {
            action(true);
        }
        www.Dispose();
    }

    private void HideAllTabs() {
        tabConnection.SetActive(false);
        tabWatch.SetActive(false);
        tabPurchase.SetActive(false);
        tabLoading.SetActive(false);
    }

    public void ShowShopWindow() {
        UIManager.Instance.ShowWindow(shopWindowName);
    }

    public void ClickHelpButton() {
        if (!helpPage.activeSelf) {
            AudioManager.Instance.PlaySound("Tap");
            passPage.SetActive(false);
            helpPage.SetActive(true);
        }
    }

    public void ClickPassButton() {
        if (!passPage.activeSelf) {
            AudioManager.Instance.PlaySound("Tap");
            passPage.SetActive(true);
            helpPage.SetActive(false);
        }
    }

    public override void OnWidgetEnable() {
        UpdateState();
    }

    public void Watch() {
        AudioManager.Instance.PlaySound("Tap");
        // The level id is zero-padded to three digits in the video file name, so level 7 plays
        // Level007.mp4.
        VideoWalkthroughPlugin.Show(string.Format("http://video.walkthrough.example/walkthrough/100_doors_incredible/Level{0:D3}.mp4", gameManager.currentLocationController.id));
    }

    public void Purchase() {
        AudioManager.Instance.PlaySound("Tap");
        if (balance.GetBalance() >= helpCosts) {
            balance.MinusBalance(helpCosts);
            // Unlocks before playing and then calls UpdateState, so the tab switches from purchase
            // to watch.
            prefManager.UnlockWalkthrough(gameManager.currentLocationController.id);
            Watch();
            FirebaseAnalytics.LogEvent("UnlockWalkthrough", "OnLevel", string.Format("Level{0:D3}", gameManager.currentLocationController.id));
            GameAnalytics.NewDesignEvent("UnlockWalkthrough", gameManager.currentLocationController.id);
            UpdateState();
        } else {
            ShowShopWindow();
        }
    }

    public void UpdateState() {
        HideAllTabs();
        tabLoading.SetActive(true);
        // The tab choice waits for the coroutine, while the balance below refreshes at once.
        StartCoroutine(CheckInternetConnection((connected) => {
            HideAllTabs();
            if (connected) {
                if (prefManager.WalkthroughtUnlocked(gameManager.currentLocationController.id)) {
                    tabWatch.SetActive(true);
                } else {
                    tabPurchase.SetActive(true);
                }
            } else {
                tabConnection.SetActive(true);
            }
        }));
        balance.UpdateBalance();
    }

    public void SkipLevel() {
        AudioManager.Instance.PlaySound("Tap");
        if (balance.GetBalance() >= skipCosts) {
            // The next level must exist: with maxLevels 100, level 99 can be skipped but level 100
            // only plays the error sound and charges nothing.
            if (gameManager.currentLocationController.id + 1 <= gameManager.maxLevels) {
                balance.MinusBalance(skipCosts);
                gameManager.currentLocationController.SkipLevel();
                Close();
            } else {
                AudioManager.Instance.PlaySound("Error");
            }
        } else {
            ShowShopWindow();
        }
    }
}
