/// <summary>
/// A Drag piece whose completion enables the Level085TillPhone component, sets its active flag and
/// completes the stone's tutorial star.
/// </summary>
public class Level085DragStone : Drag
{
    public Level085TillPhone tillController;
    public TutorialStar starStone;

    public override void Start()
    {
        base.Start();

        starStone.Show();
        onComplete.AddAction(() =>
        {
            tillController.enabled = true;
            tillController.active = true;
            starStone.Complete();
        });
    }
}
