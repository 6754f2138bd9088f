/*
 * Plays the start, levels 1 and 2, and pieces of level 3 built in place, by sending clicks, drags
 * and frames through Host and Play. Every fact begins with Play.NewGame and then checks which
 * levels are passed, the sounds recorded in Play.Sounds, object positions and how often a piece's
 * events fire. A piece dropped away from its target must glide back, so those facts run the clock
 * before they compare positions exactly.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>The start, levels 001 and 002, the managers, and the puzzle parts the levels rest on.</summary>
public class FoundationTests
{
    [Fact]
    public void Level001IsWonByAClickOnThePanel()
    {
        Play.NewGame();
        Play.Load(1);
        Assert.True(TutorialController.Instance.hand.gameObject.activeSelf);

        Host.Click(new Vector2(0.5f, 0.5f));

        Assert.True(Play.Passed(1));
        Assert.Equal(new[] { "Bell" }, Play.Sounds);
        Assert.NotNull(GameObject.Find("ButtonNextLevel"));
        Assert.False(TutorialController.Instance.hand.gameObject.activeSelf);
    }

    [Fact]
    public void Level002IsWonByTheKeyOnTheDoorAndAKeyDroppedElsewhereGoesBack()
    {
        Play.NewGame();
        Play.Load(2);
        GameObject key = GameObject.Find("Key");

        // The key is dropped at (2, -1), away from the door, so the level stays unpassed; the
        // exact position check holds only if the key has glided all the way back within the 0.6 s
        // run.
        Host.Drag(new Vector2(-2, -3), new Vector2(2, -1));
        Host.Run(0.6f);
        Assert.Equal(new Vector3(-2, -3, -1), key.transform.position);
        Assert.False(Play.Passed(2));

        Host.Drag(new Vector2(-2, -3), new Vector2(0, 2));
        Assert.True(Play.Passed(2));
        // The test still holds its reference to the key, but the engine's == treats a destroyed
        // object as null, so this shows the key was destroyed on use.
        Assert.True(key == null);
        Assert.Contains("Unlock", Play.Sounds);
    }

    [Fact]
    public void TheNextLevelButtonLoadsTheNextLevelOnce()
    {
        Play.NewGame();
        var loaded = new List<string>();
        // Each scene is recorded before Scenes.Build runs, so the list shows how many loads the
        // presses caused.
        Host.sceneBuilder = scene => { loaded.Add(scene); Scenes.Build(scene); };
        Play.Load(1);
        Host.Click(new Vector2(0, 0));

        // Two presses land before a single frame passes, and only one load of Level002 may follow
        // from them.
        for (int i = 0; i < 2; i++)
        {
            EventSystem.PointerDown(new Vector2(3, -6));
            EventSystem.PointerUp();
        }
        Host.Frame();

        Assert.Equal(new[] { "Level001", "Level002" }, loaded);
        Assert.Equal(2, GameManager.Instance.currentLocationController.GetLevelID());
    }

    [Fact]
    public void TheNextLevelButtonsEffectEndsEachLoopOnTheOutline()
    {
        Play.NewGame();
        Play.Load(1);
        Host.Click(new Vector2(0, 0));
        Transform effect = GameObject.Find("Effect").transform;
        Host.Run(0.93f); // 0.95 s into the loop: on the outline's last edge, at its depth
        Assert.Equal(0.02f, effect.localPosition.y, 3);
        Assert.Equal(-0.1f, effect.localPosition.z, 3);
    }

    [Fact]
    public void ASoundIsSilentWhenMutedAndTheMuteOutlivesARestart()
    {
        Play.NewGame();
        AudioManager.Instance.ToggleMute();
        AudioManager.Instance.PlaySound("Tap");
        Assert.Empty(Play.Sounds);

        PlayerPrefs.path = Play.PrefsPath; // read back from the file, as after a restart
        Assert.False(AudioManager.Instance.SoundsEnbled());
        AudioManager.Instance.ToggleMute();
        AudioManager.Instance.PlaySound("Tap");
        Assert.Equal(new[] { "Tap" }, Play.Sounds);
    }

    [Fact]
    public void ThePhoneVibratesOnlyWhenTheVibrateStateIsNormal()
    {
        Play.NewGame();
        // One frame is shorter than the 0.1 s delay, so nothing has vibrated yet; after
        // Host.Run(0.1f) there is exactly one call, carrying 200.
        VibrateManager.Instance.Vibrate(0.1f, 200);
        Host.Frame();
        Assert.Empty(Vibration.calls);
        Host.Run(0.1f);
        Assert.Equal(new long[] { 200 }, Assert.Single(Vibration.calls));

        PreferencesManager.Instance.SetVibrateState(PreferencesManager.VibrateState.OFF);
        VibrateManager.Instance.Vibrate(0f);
        Host.Run(0.1f);
        Assert.Single(Vibration.calls);
    }

    [Fact]
    public void ALoggedErrorReachesAnalytics()
    {
        Play.NewGame();
        Debug.Log("close"); // an ordinary line, as a window logs on its click
        Debug.LogError("broken");
        // Only the error is sent, not the plain line, and its stack trace must leave out the log
        // handler's own frame.
        string sent = Assert.Single(GameAnalytics.events);
        Assert.StartsWith("error Critical: Type: Error\nMessage: broken\nStacktrace: ", sent);
        Assert.DoesNotContain("HandleLog", sent);
    }

    [Fact]
    public void ADragFollowsOneAxisSnapsWithinTheLimitAndATapShakes()
    {
        Play.NewGame();
        Drag drag = null;
        Play.Level(3, level =>
        {
            drag = Play.Add<Drag>("Lever", 0, 0, level.transform);
            drag.isYAxis = true;
            drag.distance = 2;
            drag.limit = 0.3f;
        });
        int completed = 0;
        drag.onComplete.AddAction(() => completed++);

        Host.Click(new Vector2(0, 0));
        // A tap changes the scale for a short shake, which must be over within 0.3 s.
        Assert.NotEqual(Vector3.one, drag.transform.localScale);
        Host.Run(0.3f);
        Assert.Equal(Vector3.one, drag.transform.localScale);

        Host.Drag(new Vector2(0, 0), new Vector2(1, 1));
        Assert.Equal(0, drag.transform.position.x);
        Assert.InRange(drag.transform.position.y, 0.9f, 1f); // it follows from where the drag began
        Assert.Equal(0, completed);

        // Moving 0.85 further along y leaves the lever near 1.75 to 1.85, within the 0.3 limit of
        // distance 2, so after 0.5 s it has snapped to y = 2 and completed once.
        Host.Drag(new Vector2(0, 1), new Vector2(0, 1.85f));
        Host.Run(0.5f);
        Assert.Equal(new Vector3(0, 2, 0), drag.transform.position);
        Assert.Equal(1, completed);
        Assert.False(drag.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void AnEntityCombinesIsUsedOnItsTargetAndReturnsToItsStart()
    {
        Play.NewGame();
        Entity herb = null, pot = null, soup = null, key = null;
        GameObject door = null;
        Play.Level(3, level =>
        {
            herb = Play.Add<Entity>("Herb", -2, 0, level.transform);
            pot = Play.Add<Entity>("Pot", 2, 0, level.transform);
            soup = Play.Add<Entity>("Soup", 0, -4, level.transform);
            key = Play.Add<Entity>("Key", -2, -2, level.transform);
            door = Scenes.Sprite("Door", new Vector3(2, 3, 0), level.transform);
            herb.obj = pot.transform;
            herb.combineWithEntity = pot;
            herb.resultEntity = soup;
            key.obj = door.transform;
        });
        int combined = 0, used = 0, reset = 0;
        herb.onCombine.AddAction(() => combined++);
        key.onUse.AddAction(() => used++);
        key.onReset.AddAction(() => reset++);

        // The drop at (0, 3) misses the door at (2, 3), so the key returns and only onReset fires;
        // the next drag lands on the door, uses the key and destroys it.
        Host.Drag(new Vector2(-2, -2), new Vector2(0, 3));
        Host.Run(0.6f);
        Assert.Equal(new Vector3(-2, -2, 0), key.transform.position);
        Assert.Equal((0, 1), (used, reset));

        Host.Drag(new Vector2(-2, -2), new Vector2(2, 3));
        Assert.Equal(1, used);
        Assert.True(key == null);

        // Dropping the herb on the pot fires onCombine, destroys both, and leaves the soup where
        // the pot stood.
        Host.Drag(new Vector2(-2, 0), new Vector2(2, 0));
        Assert.Equal(1, combined);
        Assert.True(herb == null && pot == null);
        Assert.Equal(new Vector3(2, 0, 0), soup.transform.position);
    }

    [Fact]
    public void AValueKeepsAPrefixResetsOnAWrongDigitAndCompletesOnTheWholeValue()
    {
        Play.NewGame();
        Value value = null;
        Play.Level(3, level => value = Play.Add<Value>("Lock", 0, 0, level.transform));
        value.validValue = "123";
        int valid = 0, wrong = 0, complete = 0;
        value.onPutValidValue.AddAction(() => valid++);
        value.notCorrectValue.AddAction(() => wrong++);
        value.onComplete.AddAction(() => complete++);

        value.PutValue("1");
        value.PutValue("2");
        // '4' breaks the prefix '12', so it counts as wrong and plays Error; '1' is then accepted
        // again, and the 3 valid digits added to the earlier 2 give 5 before '123' completes once
        // and disables the Value.
        value.PutValue("4");
        Assert.Equal((2, 1, 0), (valid, wrong, complete));
        Assert.Equal(new[] { "Error" }, Play.Sounds);

        value.PutValue("1");
        value.PutValue("2");
        value.PutValue("3");
        Assert.Equal((5, 1, 1), (valid, wrong, complete));
        Assert.False(value.enabled);
    }
}
