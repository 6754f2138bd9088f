/*
 * A tappable puzzle piece that turns a quarter step per tap. It reads its step from its z angle at
 * start and cycles it 0 to 3 on each tap. After every turn it asks the controller whether all
 * pieces are at angle 0, and taps stop turning it once the controller reports completion.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level026Part : MonoBehaviour, IPointerClickHandler
{
    #region PUBLIC_VARS

    public Level026PartController partController;
    public TutorialStar star;

    #endregion PUBLIC_VARS

    #region PRIVATE_VARS

    /// <summary>
    /// Quarter-turn index: 0, 1, 2 or 3 for 0, 90, 180 or 270 degrees, or -1 if the start angle
    /// fits none.
    /// </summary>
    private int statePart;
    private Tween shake;

    #endregion PRIVATE_VARS

    #region UNITY_CALLS

    void Start()
    {
        statePart = GetState();

        star.Show();
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    public int GetState()
    {
        int state = -1;

        // Each state accepts 5 degrees either side of its angle, and state 0 wraps to cover 355 to
        // 360 and 0 to 5. An angle such as 45 returns -1.
        if (transform.eulerAngles.z >= 355 || transform.eulerAngles.z <= 5)
        {
            state = 0;
        }
        else if (transform.eulerAngles.z >= 85 && transform.eulerAngles.z <= 95)
        {
            state = 1;
        }
        else if (transform.eulerAngles.z >= 175 && transform.eulerAngles.z <= 185)
        {
            state = 2;
        }
        else if (transform.eulerAngles.z >= 265 && transform.eulerAngles.z <= 275)
        {
            state = 3;
        }

        return state;
    }

    #endregion MY_METHODS

    #region INTERFACE_METHODS

    public void OnPointerClick(PointerEventData eventData)
    {
        star.Complete();

        AudioManager.Instance.PlaySound("Tap");

        if (!partController.IsComplete)
        {
            RotatePart();
        }
    }

    private void RotatePart()
    {
        // A tap during the last tap's shake ends that shake first, so its turn is not lost to the
        // DOKill below and the new shake starts from the normal scale.
        if (shake != null) shake.Complete();
        // The step advances only when the shake ends, and 3 wraps to 0. A piece that started at an
        // unmatched angle (-1) goes to 0 on its first tap.
        shake = transform.DOShakeScale(0.1f, 0.1f, 10, 90, true).OnComplete(() =>
        {
            if (statePart < 3)
            {
                statePart++;
            }
            else
            {
                statePart = 0;
            }

            switch (statePart)
            {
                case 0:
                    Rotate(0);
                    break;

                case 1:
                    Rotate(90);
                    break;

                case 2:
                    Rotate(180);
                    break;

                case 3:
                    Rotate(270);
                    break;
            }
        });
    }

    private void Rotate(float angle)
    {
        // Stops every tween on this transform, including a running shake or rotation, before the
        // new rotation starts.
        transform.DOKill();
        // RotateMode.Fast takes the shortest way, so going from 270 to 0 turns 90 degrees forward,
        // not three steps back.
        transform.DORotate(new Vector3(0, 0, angle), 0.5f, RotateMode.Fast).OnComplete(() =>
        {
            partController.CheckParts();
        });
    }

    public void HidePart()
    {
        GetComponent<Collider2D>().enabled = false;
        transform.DOScale(Vector3.zero, 0.5f);
        // All pieces are at 0 when this runs, so FastBeyond360 to 360 gives one full spin while
        // the piece shrinks.
        transform.DORotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360);
    }

    #endregion INTERFACE_METHODS
}
