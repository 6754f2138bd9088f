/// <summary>
/// A Keyboard that completes its tutorial star on any click and, after the base correct-password
/// handling, completes the Level084Lever.
/// </summary>
public class Level084Keyboard : Keyboard
{
    public TutorialStar star;
    public Level084Lever lever;

    private void Start()
    {
        star.Show();
        onClick += () =>
        {
            star.Complete();
        };
    }

    public override void OnCorrectPassword()
    {
        base.OnCorrectPassword();
        lever.CompleteLevel();
    }
}
