/*
 * A door slot that turns active when its full figure entity is used, then fades in its sprite and
 * asks the door to check. IsActive is set before the 0.5 s fade, so a check by the other figure
 * during that fade already counts this one.
 */
using UnityEngine;
using DG.Tweening;

public class Level105DoorFigure : MonoBehaviour
{
    public bool IsActive { get; private set; }

    public Entity fullFigure;
    public Level105Door doorController;

    public TutorialStar starFigure;

    SpriteRenderer rend;

    void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        fullFigure.onUse.AddAction(()=> 
        {
            IsActive = true;
            starFigure.Complete();
            AudioManager.Instance.PlaySound("Magic");
            rend.DOFade(1f, 0.5f).OnComplete(() =>
            {
                doorController.CheckFigures();
            });
        });
        starFigure.Show();
    }
}
