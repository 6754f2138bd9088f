using UnityEngine;
using Xunit;

/// <summary>The windows, the keypad, hints and coins, and levels 003 and 011 that the keypad plays.</summary>
public class WindowsTests
{
    /// <summary>Presses the keypad's keys one by one, as its key buttons do.</summary>
    private static void Type(string keys)
    {
        foreach (char key in keys)
            UIKeyboardController.Instance.OnKeyClick(key.ToString());
    }

    [Fact]
    public void Level003IsWonByTheRightCodeOnTheKeypadAndAWrongCodeIsRefused()
    {
        Play.NewGame();
        Level003Keyboard keyboard = null;
        Play.Level(3, level =>
        {
            keyboard = Play.Add<Level003Keyboard>("Keyboard", 0, 0, level.transform);
            keyboard.code = "5284";
        });
        GameObject panel = UIKeyboardController.Instance.keyboardPanel;
        Assert.True(TutorialController.Instance.hand.gameObject.activeSelf);

        Host.Click(new Vector2(0, 0));
        Assert.False(TutorialController.Instance.hand.gameObject.activeSelf);
        Assert.True(panel.activeSelf);

        Type("5281");
        Assert.False(Play.Passed(3));
        Assert.Equal("Error", Play.Sounds[^1]);
        Assert.True(panel.activeSelf);

        Type("5284");
        Host.Run(0.4f);
        Assert.True(Play.Passed(3));
        Assert.False(panel.activeSelf);
        Assert.False(keyboard.starKeyboard.gameObject.activeSelf);
    }
}
