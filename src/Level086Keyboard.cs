/// <summary>
/// A Keyboard that completes its star on any click and, after the base correct-password handling,
/// disables every diod's collider.
/// </summary>
public class Level086Keyboard : Keyboard
{
    public TutorialStar star;
    public Level086Cells cellsController;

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
        cellsController.CompleteLevel();
    }
}
