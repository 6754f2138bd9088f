/*
 * A tilt step that stays off until Level025Gardian arms it. When the tilt completes, it shows the
 * lever star, slides the fallen guard aside and only then enables the lever's collider.
 */
using UnityEngine;
using DG.Tweening;

public class Level025TillPhone : Till
{
    #region PUBLIC_VARS

    public Collider2D lever;
    public Transform fallenGardian;
    public TutorialStar starLever;

    #endregion PUBLIC_VARS

    #region UNITY_CALLS

    public override void Start()
    {
        base.Start();
        active = false;
        onTillComplete.AddAction(OnComplete);
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    private void OnComplete()
    {
        starLever.Show();
        fallenGardian.DOLocalMoveX(-0.75f, 0.5f).SetEase(Ease.InExpo).OnComplete(() => {
            lever.enabled = true;
        });
    }

    #endregion MY_METHODS
}
