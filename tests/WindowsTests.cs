/*
 * Tests the game's windows, keypads, hint purchases and coin balance with xUnit. Each test starts
 * from Play.NewGame and builds a level with Play.Level, whose callback adds components and windows
 * under it. It then calls the windows' public methods and checks recorded sounds, scene names
 * passed to Host.sceneBuilder, analytics events and opened URLs. Window registers each window
 * hidden in the UIManager's list, so UIManager.Instance.ShowWindow can find it by name, and Open
 * reports it as open when GameObject.Find returns it. LocalServer answers or refuses the help
 * window's connection check through the http_proxy variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Firebase.Analytics;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The windows, the keypad, hints and coins, and levels 003 and 011 that the keypad plays.</summary>
public class WindowsTests
{
    /// <summary>
    /// Creates an object and parents it, so everything a test builds sits under the level, a window
    /// or the managers.
    /// </summary>
    private static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>The windows' manager, kept with the managers over scene loads.</summary>
    private static UIManager Ui() =>
        Child("UI", GameManager.Instance.transform).AddComponent<UIManager>();

    /// <summary>A hidden window that the manager knows by its name.</summary>
    private static T Window<T>(string name, UIManager ui) where T : UIWindow
    {
        GameObject go = Child(name, ui.transform);
        // Starts inactive, so the window counts as closed until ShowWindow opens it; Open relies
        // on this.
        go.SetActive(false);
        T window = go.AddComponent<T>();
        // Appends rather than replaces, so several windows built for one level all stay
        // registered; a null list is treated as empty.
        ui.windows = (ui.windows ?? new UIWindow[0]).Append(window).ToArray();
        return window;
    }

    private static UIBalance Balance(Transform parent)
    {
        GameObject go = Child("Balance", parent);
        UIBalance balance = go.AddComponent<UIBalance>();
        // The Text sits on the same object; tests read balanceText.text to check what the player
        // sees, such as "40" after a purchase.
        balance.balanceText = go.AddComponent<Text>();
        return balance;
    }

    /// <summary>Runs frames until done, as the game waits for an answer from the network.</summary>
    private static void WaitFor(Func<bool> done)
    {
        // At most 500 rounds of 10 ms, about five seconds. If time runs out it returns without
        // failing, and the assertion after it reports the failure.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Thread.Sleep(10);
            Host.Frame();
        }
    }

    /// <summary>
    /// A web server on this machine that the proxy variable points the game's requests at: it answers
    /// each with 200 and records its request line. Made down, the address refuses connections.
    /// </summary>
    private sealed class LocalServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint once
        /// Start has run.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> requests = new List<string>();

        public LocalServer(bool up)
        {
            listener.Start();
            // Start must come before the port is read; the game's requests then go to this port as
            // their proxy.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            // When down, the listener is stopped right after its port is published, so the address
            // exists but refuses connections.
            if (up) Task.Run(Serve); else listener.Stop();
        }

        private async Task Serve()
        {
            // Stopping the listener makes the pending accept throw, and that ends the loop.
            try
            {
                while (true)
                {
                    using TcpClient client = await listener.AcceptTcpClientAsync();
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    string line = await reader.ReadLineAsync();
                    // Serve runs on a pool thread while the test reads the list, hence the lock.
                    lock (requests) requests.Add(line);
                    // Skips headers up to the blank line that ends them, so the reply goes out
                    // only after the whole request is read.
                    while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                    // A fixed 200 reply with a two-byte body and Connection: close. The using
                    // disposes the client after each request, so every request needs its own
                    // connection.
                    await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
                }
            }
            catch (Exception) { } // the listener was stopped
        }

        public void Dispose()
        {
            listener.Stop();
            // Clears the proxy so requests made after this server is gone no longer point at its
            // closed port.
            Environment.SetEnvironmentVariable("http_proxy", null);
        }
    }

    /// <summary>Level id with the help window and the shop that it opens; the player has coins.</summary>
    private static UIHelpWindow Help(int id, int coins)
    {
        UIHelpWindow help = null;
        // All windows are built inside the level callback. The store window is registered so that
        // Purchase and SkipLevel have a window named StoreWindow to open when coins run short.
        Play.Level(id, level =>
        {
            UIManager ui = Ui();
            help = Window<UIHelpWindow>("HelpWindow", ui);
            help.tabConnection = Child("TabConnection", help.transform);
            help.tabWatch = Child("TabWatch", help.transform);
            help.tabPurchase = Child("TabPurchase", help.transform);
            help.tabLoading = Child("TabLoading", help.transform);
            help.helpPage = Child("HelpPage", help.transform);
            help.passPage = Child("PassPage", help.transform);
            // Only the pass page starts hidden, so the help page is the one showing when the
            // window opens.
            help.passPage.SetActive(false);
            help.balance = Balance(help.transform);
            // The shop's balance view also sits under the help window and gets its own Text.
            Window<UIShopWindow>("StoreWindow", ui).balance = Balance(help.transform);
        });
        // The coins are set after the level is built, and each test reads them back through
        // help.balance.
        PreferencesManager.Instance.SetBalance(coins);
        return help;
    }

    /// <summary>
    /// True only while an active object of that name is found. Every test uses this to tell whether
    /// a window, tab or page is showing.
    /// </summary>
    private static bool Open(string window) => GameObject.Find(window) != null;

    [Fact]
    public void Level003IsWonByTheRightCodeOnTheKeypadAndAWrongCodeIsRefused()
    {
        Play.NewGame();
        Level003Keyboard keyboard = null;
        Play.Level(3, level =>
        {
            // The keypad sits at the origin, where the later Host.Click lands; 5284 is the winning
            // code.
            keyboard = Play.Add<Level003Keyboard>("Keyboard", 0, 0, level.transform);
            keyboard.code = "5284";
        });
        GameObject panel = UIKeyboardController.Instance.keyboardPanel;
        // The tutorial hand shows before the keypad has been touched and goes away with the first
        // tap.
        Assert.True(TutorialController.Instance.hand.gameObject.activeSelf);

        Host.Click(new Vector2(0, 0));
        Assert.False(TutorialController.Instance.hand.gameObject.activeSelf);
        Assert.True(panel.activeSelf);

        // 5281 differs only in the last digit. That is enough for it to be refused with the Error
        // sound while the panel stays open.
        Play.Type("5281");
        Assert.False(Play.Passed(3));
        Assert.Equal("Error", Play.Sounds[^1]);
        Assert.True(panel.activeSelf);

        Play.Type("5284");
        // Host.Run lets time pass before Passed is checked, so the win need not register on the
        // same frame as the last key.
        Host.Run(0.4f);
        Assert.True(Play.Passed(3));
        Assert.False(panel.activeSelf);
        Assert.False(keyboard.starKeyboard.gameObject.activeSelf);
    }

    [Fact]
    public void ThePauseWindowMutesOpensMoreGamesSharesRestartsHidingTheKeypadAndGoesToTheMenu()
    {
        Play.NewGame();
        UIPauseWindow pause = null;
        Play.Level(3, level =>
        {
            // A keypad with a one-digit code, there so the restart has a panel to hide.
            Play.Add<Level003Keyboard>("Keyboard", 0, 0, level.transform).code = "1";
            UIManager ui = Ui();
            pause = Window<UIPauseWindow>("PauseWindow", ui);
            pause.muteIcon = Child("MuteIcon", pause.transform).AddComponent<Image>();
            pause.onBtnSprite = new Sprite("On");
            pause.offBtnSprite = new Sprite("Off");
            ui.moreGamesWindow = Window<UIMoreGameWindow>("MoreGamesWindow", ui);
        });
        // A store page with characters that the share link must percent-encode.
        GameManager.Instance.storePage = "market://details?id=game";
        var loaded = new List<string>();
        // Scene loads are recorded by name instead of performed, so the restart and menu can be
        // checked from the list.
        Host.sceneBuilder = loaded.Add;
        UIManager.Instance.ShowWindow("PauseWindow");

        pause.OnMuteClick();
        Host.Run(0.3f);
        Assert.False(AudioManager.Instance.SoundsEnbled());
        // Muting swaps the icon to the off sprite and moves it to x = -12.
        Assert.Equal(("Off", -12f), (pause.muteIcon.sprite.name, pause.muteIcon.transform.localPosition.x));
        pause.OnMuteClick();
        Assert.Equal("On", pause.muteIcon.sprite.name);
        Assert.Equal(new[] { "Tap" }, Play.Sounds);

        pause.OpenMoreGamesWindow();
        Assert.True(Open("MoreGamesWindow") && !Open("PauseWindow"));
        Assert.Contains("design: ShowMoreGamesWindow_pauseMenu", GameAnalytics.events);
        pause.GoogleShare();
        // The store page is percent-encoded into the share link: ':' becomes %3A, '/' %2F, '?' %3F
        // and '=' %3D.
        Assert.Equal("https://plus.google.com/share?url=market%3A%2F%2Fdetails%3Fid%3Dgame", Application.openedURLs[^1]);

        // Clicking the keypad at the origin opens its panel, so the restart has something to
        // close.
        Host.Click(new Vector2(0, 0));
        Assert.True(UIKeyboardController.Instance.keyboardPanel.activeSelf);
        UIManager.Instance.ShowWindow("PauseWindow");
        // The restart loads Level003 again, which is the first name expected in loaded.
        pause.OnRestartClick();
        Assert.False(UIKeyboardController.Instance.keyboardPanel.activeSelf);
        Assert.False(Open("PauseWindow"));
        Host.Frame();
        UIManager.Instance.ShowWindow("PauseWindow");
        pause.OnMenuClick();
        Host.Frame();
        Assert.Equal(new[] { "Level003", "Menu" }, loaded);
        Assert.False(Open("PauseWindow"));
    }

    [Fact]
    public void TheHelpWindowsConnectionCheckShowsTheWatchPurchaseOrNoConnectionTab()
    {
        Play.NewGame();
        // With no coins, the connected help window offers purchase rather than watch.
        UIHelpWindow help = Help(5, 0);
        // A refused proxy makes the check end on the no-connection tab.
        using (new LocalServer(false))
        {
            UIManager.Instance.ShowWindow("HelpWindow");
            // The loading tab shows while the check is in flight; WaitFor runs frames until it
            // goes away.
            Assert.True(Open("TabLoading"));
            WaitFor(() => !Open("TabLoading"));
            Assert.True(Open("TabConnection") && !Open("TabPurchase") && !Open("TabWatch"));
        }
        using (var server = new LocalServer(true))
        {
            // UpdateState reruns the check without reopening the window.
            help.UpdateState();
            WaitFor(() => !Open("TabLoading"));
            Assert.True(Open("TabPurchase") && !Open("TabConnection"));
            // Once the walkthrough is unlocked, the same check lands on the watch tab instead of
            // purchase.
            PreferencesManager.Instance.UnlockWalkthrough(5);
            help.UpdateState();
            WaitFor(() => !Open("TabLoading"));
            Assert.True(Open("TabWatch") && !Open("TabPurchase"));
            // Through a proxy the request line carries the full URL, and the first recorded one
            // shows that the check fetches google.com.
            Assert.Equal("GET http://google.com/ HTTP/1.1", server.requests[0]);
        }
    }

    [Fact]
    public void APurchaseWithEnoughCoinsUnlocksAndPlaysTheWalkthroughAndWithTooFewOpensTheShop()
    {
        Play.NewGame();
        // The list of shown videos is shared across tests, so it is emptied first.
        VideoWalkthroughPlugin.shown.Clear();
        UIHelpWindow help = Help(7, 100);
        using (new LocalServer(true))
        {
            UIManager.Instance.ShowWindow("HelpWindow");
            Host.Frame();
            help.Purchase();
            WaitFor(() => !Open("TabLoading"));
            // 100 coins less a 60-coin price leaves 40, and the balance text shows the same
            // number.
            Assert.Equal(40, help.balance.GetBalance());
            Assert.Equal("40", help.balance.balanceText.text);
            Assert.True(PreferencesManager.Instance.WalkthroughtUnlocked(7));
            // Exactly one video has been shown, and it is the level's own file.
            Assert.EndsWith("/Level007.mp4", Assert.Single(VideoWalkthroughPlugin.shown));
            Assert.Equal("UnlockWalkthrough: OnLevel = Level007", FirebaseAnalytics.events[^1]);
            Assert.True(Open("TabWatch"));

            // With 40 coins, below the 60 price, the purchase opens the store and closes help,
            // leaving coins and videos unchanged.
            help.Purchase();
            Assert.True(Open("StoreWindow") && !Open("HelpWindow"));
            Assert.Equal(40, help.balance.GetBalance());
            Assert.Single(VideoWalkthroughPlugin.shown);
        }
    }

    [Fact]
    public void SkipLevelWithEnoughCoinsSkipsWithTooFewOpensTheShopAndOnTheLastLevelKeepsTheCoins()
    {
        Play.NewGame();
        var loaded = new List<string>();
        // Level 125 with 200 coins; at the default maxLevels this is treated as the last level.
        UIHelpWindow help = Help(125, 200);
        Host.sceneBuilder = loaded.Add;
        UIManager.Instance.ShowWindow("HelpWindow");
        Host.Frame();
        // On the last level, skipping plays Tap then Error and keeps all 200 coins.
        help.SkipLevel();
        Assert.Equal(new[] { "Tap", "Error" }, Play.Sounds);
        Assert.Equal(200, help.balance.GetBalance());

        // Raising maxLevels to 126 gives level 125 a next level to skip to.
        GameManager.Instance.maxLevels = 126;
        help.SkipLevel();
        Host.Frame();
        // 200 less a 120-coin skip leaves 80; the next level's scene is loaded and help closes.
        Assert.Equal(80, help.balance.GetBalance());
        Assert.Equal(new[] { "Level126" }, loaded);
        Assert.False(Open("HelpWindow"));

        UIManager.Instance.ShowWindow("HelpWindow");
        Host.Frame();
        // 80 coins are fewer than 120, so the skip opens the store and takes nothing.
        help.SkipLevel();
        Assert.True(Open("StoreWindow"));
        Assert.Equal(80, help.balance.GetBalance());
    }

    [Fact]
    public void TheHelpAndPassButtonsSwitchTheHelpWindowsPages()
    {
        Play.NewGame();
        UIHelpWindow help = Help(5, 0);
        // The help page is already showing, so this first click plays no sound.
        help.ClickHelpButton();
        Assert.Empty(Play.Sounds);
        help.ClickPassButton();
        Assert.True(help.passPage.activeSelf && !help.helpPage.activeSelf);
        help.ClickHelpButton();
        Assert.True(help.helpPage.activeSelf && !help.passPage.activeSelf);
        // Each real page switch plays one Tap.
        Assert.Equal(new[] { "Tap", "Tap" }, Play.Sounds);
    }

    [Fact]
    public void TheShopShowsTheBalanceAndAPurchaseTheStoreLeavesUnpaidAddsNoCoins()
    {
        Play.NewGame();
        // The billing log is shared across tests, so it is emptied first.
        Billing.purchases.Clear();
        UIShopWindow shop = null;
        UIShopItem item = null;
        Play.Level(5, level =>
        {
            IAPManager iap = GameManager.Instance.gameObject.AddComponent<IAPManager>();
            // Names and coin amounts pair by index: coins_100 gives 100 and coins_500 gives 500.
            iap.productNames = new[] { "coins_100", "coins_500" };
            iap.productCoins = new[] { 100, 500 };
            shop = Window<UIShopWindow>("StoreWindow", Ui());
            shop.balance = Balance(shop.transform);
            item = Child("Item", shop.transform).AddComponent<UIShopItem>();
        });
        PreferencesManager.Instance.SetBalance(30);
        UIManager.Instance.ShowWindow("StoreWindow");
        Assert.Equal("30", shop.balance.balanceText.text);

        // Not marked paid, so the store leaves this purchase unpaid and the balance stays at 30.
        item.Purchase("coins_500");
        Assert.Equal(30, PreferencesManager.Instance.GetBalance());
        Assert.Equal("30", shop.balance.balanceText.text);

        // Marking coins_100 paid makes its purchase add 100, so 30 becomes 130 in both the balance
        // and its text.
        Billing.SetPaid("coins_100");
        item.Purchase("coins_100");
        Assert.Equal(130, PreferencesManager.Instance.GetBalance());
        Assert.Equal("130", shop.balance.balanceText.text);
        // Both requests reach the store in order, the unpaid one included.
        Assert.Equal(new[] { "coins_500", "coins_100" }, Billing.purchases);
    }

    [Fact]
    public void TheEndLevelAndLastLevelWindowsGoBackToTheMenu()
    {
        Play.NewGame();
        UIEndLevelWindow end = null;
        UILastLevelWindow last = null;
        Play.Level(5, level =>
        {
            UIManager ui = Ui();
            end = Window<UIEndLevelWindow>("EndLevelWindow", ui);
            last = Window<UILastLevelWindow>("LastLevelWindow", ui);
        });
        var loaded = new List<string>();
        Host.sceneBuilder = loaded.Add;
        UIManager.Instance.ShowWindow("EndLevelWindow");
        // Each menu click plays Tap and loads Menu; both loads are checked together at the end.
        end.OnMenuClick();
        Host.Frame();
        UIManager.Instance.ShowWindow("LastLevelWindow");
        last.OnMenuClick();
        Host.Frame();
        Assert.Equal(new[] { "Menu", "Menu" }, loaded);
        Assert.Equal(new[] { "Tap", "Tap" }, Play.Sounds);
        Assert.False(Open("LastLevelWindow"));
    }

    [Fact]
    public void TheBeggarWindowStartsOnLikeThenRates()
    {
        Play.NewGame();
        UIBeggarWindow beggar = null;
        Play.Level(5, level =>
        {
            beggar = Window<UIBeggarWindow>("BeggarWindow", Ui());
            beggar.likePage = Child("LikePage", beggar.transform);
            beggar.ratePage = Child("RatePage", beggar.transform);
        });
        GameManager.Instance.storePage = "market://details?id=game";
        // Both pages were created active, and showing the window leaves only the like page open.
        UIManager.Instance.ShowWindow("BeggarWindow");
        Assert.True(Open("LikePage") && !Open("RatePage"));
        beggar.Like();
        Assert.True(Open("RatePage") && !Open("LikePage"));
        // Rate opens the store page, stores BeggarShown = 1 and closes the window.
        beggar.Rate();
        Assert.Equal("market://details?id=game", Application.openedURLs[^1]);
        Assert.Equal(1, PlayerPrefs.GetInt("BeggarShown"));
        Assert.False(Open("BeggarWindow"));
    }

    [Fact]
    public void TheMoreGamesWindowOpensTheLinkAndSendsItsEvent()
    {
        Play.NewGame();
        UIMoreGameWindow more = null;
        Play.Level(5, level => more = Window<UIMoreGameWindow>("MoreGamesWindow", Ui()));
        more.OpenOtherGame("details?id=other");
        // The event name is sent with the design: prefix.
        more.SendGAEvent("OtherGame");
        Assert.Equal(new[] { "market://details?id=other" }, Application.openedURLs);
        Assert.Equal("design: OtherGame", GameAnalytics.events[^1]);
    }

    [Fact]
    public void TheTutorialWindowRunsOnShowAndItsHideClearsTheAnimator()
    {
        Play.NewGame();
        Animator animator = null;
        Play.Level(5, level =>
        {
            // This window is not registered with a UIManager; the test reaches it through
            // UITutorialWindow.Instance.
            UITutorialWindow window = Child("TutorialWindow", level.transform).AddComponent<UITutorialWindow>();
            animator = Child("Animator", window.transform).AddComponent<Animator>();
            // A controller is set so that Hide can be seen clearing it.
            animator.runtimeAnimatorController = new RuntimeAnimatorController();
            window.animator = animator.gameObject;
        });
        int shown = 0;
        // Counts onShow calls so each Show can be checked.
        UITutorialWindow.Instance.onShow.AddAction(() => shown++);
        UITutorialWindow.Instance.Hide();
        Assert.Null(animator.runtimeAnimatorController);
        Assert.False(Open("TutorialWindow"));
        UITutorialWindow.Instance.Show();
        Assert.Equal(1, shown);
        Assert.True(Open("TutorialWindow"));
        UITutorialWindow.Instance.Hide();
        UITutorialWindow.Instance.Show();
        Assert.Equal(2, shown); // the handler outlives the window's disable and enable
    }

    /// <summary>Builds level id with the character beside its root, after setting its pass state.</summary>
    private static UICharacterWindow CharacterLevel(int id, int passState, UICharacterWindow window)
    {
        // Set before the level is built. State 1 shows the window with its message and state 3
        // shows none, as the test below checks.
        PreferencesManager.Instance.SetPassState(id, passState);
        Play.Level(id, level =>
        {
            Character character = level.gameObject.AddComponent<Character>();
            character.characterPosition = new Vector2(-1, -3);
            character.messagePosition = new Vector2(1, -2);
            // The message key for each level, such as hint7, which the test fills in
            // Localization.texts.
            character.labelName = "hint" + id;
            // When a window is passed in it is reused: only the character is added, and the same
            // registered window decides again whether to show.
            if (window != null) return;
            UIManager ui = Ui();
            window = ui.characterWindow = Window<UICharacterWindow>("CharacterWindow", ui);
            window.charcher = Child("Character", window.transform).transform;
            // Page 0 holds the message; page 1 is a rate page that must stay closed.
            window.pages = new[] { Child("MessagePage", window.transform), Child("RatePage", window.transform) };
            window.messageWrapper = Child("MessageWrapper", window.pages[0].transform).transform;
            GameObject bg = Child("MessageBg", window.messageWrapper);
            window.messageBg = bg.transform;
            // The background gets a RectTransform whose sizeDelta is set to fit the text.
            bg.AddComponent<RectTransform>();
            GameObject text = Child("MessageText", bg.transform);
            window.messageText = text.AddComponent<Text>();
            window.label = text.AddComponent<UILabel>();
        });
        return window;
    }

    [Fact]
    public void TheCharacterShowsItsMessageSizedToTheTextOnlyWhenThePassStateSaysSo()
    {
        Play.NewGame();
        // Two lines of text, for which the background is sized to 230 by 48.
        Localization.texts["hint7"] = "Tap the\nred door";
        UICharacterWindow window = CharacterLevel(7, 1, null);
        Assert.True(Open("CharacterWindow") && Open("MessagePage") && !Open("RatePage"));
        Assert.Equal("Tap the\nred door", window.messageText.text);
        Assert.Equal(new Vector2(230, 48), window.messageBg.GetComponent<RectTransform>().sizeDelta);
        // The character and the message land on the positions set on the Character component.
        Assert.Equal(new Vector3(-1, -3, 0), window.charcher.position);
        Assert.Equal(new Vector3(1, -2, 0), window.messageWrapper.position);

        UIManager.Instance.CloseWindow();
        // Level 8 with pass state 3 reuses the window and leaves it closed.
        CharacterLevel(8, 3, window);
        Assert.False(Open("CharacterWindow"));
    }

    [Fact]
    public void TheMuteButtonsIconFollowsTheSoundState()
    {
        Play.NewGame();
        // Muting before the level is built checks that the button takes its first icon from the
        // current sound state.
        AudioManager.Instance.ToggleMute();
        UIMuteButton button = null;
        Play.Level(5, level =>
        {
            button = Child("MuteButton", level.transform).AddComponent<UIMuteButton>();
            button.muteIcon = button.gameObject.AddComponent<Image>();
            button.onBtnSprite = new Sprite("On");
            button.offBtnSprite = new Sprite("Off");
        });
        Assert.Equal("Off", button.muteIcon.sprite.name);
        // Unmuting gives the on icon and plays one Tap.
        button.OnMuteClick();
        Assert.Equal("On", button.muteIcon.sprite.name);
        Assert.Equal(new[] { "Tap" }, Play.Sounds);
        button.OnMuteClick();
        Assert.Equal("Off", button.muteIcon.sprite.name);
    }

    [Fact]
    public void Level011IsWonByTheCluesAndTheRightCodeOnTheKeypadAndAWrongCodeIsRefused()
    {
        Play.NewGame();
        Level011Keyboard keyboard = null;
        Level011Leaf leaf = null;
        Play.Level(11, level =>
        {
            // Four clue objects sit at the positions clicked below, with the keypad apart at (0,
            // -4).
            Play.Add<Level011Apple>("Apple", -2, 2, level.transform);
            Play.Add<Level011Herb>("Herb", 2, 2, level.transform);
            leaf = Play.Add<Level011Leaf>("Leaf", -2, -1, level.transform);
            // Three leaves; the first one's position is checked after the clues play out.
            leaf.leafs = new[] { Child("Leaf1", leaf.transform).transform, Child("Leaf2", leaf.transform).transform, Child("Leaf3", leaf.transform).transform };
            Play.Add<Level011SoupTop>("SoupTop", 2, -1, level.transform).steam = Scenes.Sprite("Steam", new Vector3(2, 0, 0), level.transform).GetComponent<SpriteRenderer>();
            keyboard = Play.Add<Level011Keyboard>("Keyboard", 0, -4, level.transform);
            keyboard.code = "3917";
        });
        // Clicks each clue in turn: apple, herb, leaf, soup.
        foreach (Vector2 clue in new[] { new Vector2(-2, 2), new Vector2(2, 2), new Vector2(-2, -1), new Vector2(2, -1) })
            Host.Click(clue);
        // Gives the clue animations time to finish before the leaf and the steam are checked.
        Host.Run(0.8f);
        Assert.Equal(new Vector3(0.2f, -0.27f, -0.01f), leaf.leafs[0].localPosition);
        Assert.Contains("Steam", Play.Sounds);

        Host.Click(new Vector2(0, -4));
        // 3971 swaps the last two digits of 3917 and is refused.
        Play.Type("3971");
        Assert.False(Play.Passed(11));
        Assert.Equal("Error", Play.Sounds[^1]);
        Play.Type("3917");
        Host.Run(0.4f);
        Assert.True(Play.Passed(11));
        Assert.False(keyboard.starKeyboard.gameObject.activeSelf);
        Assert.False(UIKeyboardController.Instance.keyboardPanel.activeSelf);
    }
}
