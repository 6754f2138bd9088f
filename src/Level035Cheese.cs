/*
 * A cheese tile that steps through four rotations, one per click, and counts as correct when its
 * step matches validState. The step cycles 0, 1, 2, 3, 0. While a turn animates, isActive blocks
 * clicks and marks the tile invalid, and the controller is asked to check all tiles after each
 * turn finishes. OnComplete disables the tile and turns it back to zero rotation.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level035Cheese : MonoBehaviour, IPointerClickHandler
{
    public int validState;
    public Level035Controller controller;
    public TutorialStar star;

    private int state;
    private const int maxState = 3;

    private bool isActive;

    private void Start()
    {
        star.Show();
    }

    private void Rotate()
    {
        if (!isActive)
        {
            star.Complete();
            isActive = true;

            AudioManager.Instance.PlaySound("Tap");

            transform.DOKill();

            // The step wraps after maxState, so a click from step 3 gives step 0.
            if (state < maxState)
                state++;
            else
                state = 0;

            // The target angles are 0, 270, 180 and 90 for steps 0 to 3, so four clicks bring the
            // tile back to its starting angle.
            switch (state)
            {
                case 0:
                    {
                        // isActive clears and the check runs only after both the shake and the
                        // rotation end, so IsValid cannot report a tile mid-turn.
                        transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).OnComplete(() => {
                            transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f).OnComplete(() => {
                                isActive = false;
                                controller.CheckCheeses();
                            });
                        });
                        break;
                    }
                case 1:
                    {
                        transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).OnComplete(() => {
                            transform.DOLocalRotate(new Vector3(0, 0, 270), 0.5f).OnComplete(() => {
                                isActive = false;
                                controller.CheckCheeses();
                            });
                        });
                        break;
                    }
                case 2:
                    {
                        transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).OnComplete(() => {
                            transform.DOLocalRotate(new Vector3(0, 0, 180), 0.5f).OnComplete(() => {
                                isActive = false;
                                controller.CheckCheeses();
                            });
                        });
                        break;
                    }
                case 3:
                    {
                        transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).OnComplete(() => {
                            transform.DOLocalRotate(new Vector3(0, 0, 90), 0.5f).OnComplete(() => {
                                isActive = false;
                                controller.CheckCheeses();
                            });
                        });
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Correct when the current step equals validState, which must lie in 0 to 3 to be reachable,
    /// and the tile is not still turning to it.
    /// </summary>
    public bool IsValid()
    {
        if (!isActive && state.Equals(validState))
            return true;
        else
            return false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Rotate();
    }

    public void OnComplete()
    {
        GetComponent<Collider2D>().enabled = false;
        // This turns only the transform and leaves state unchanged.
        transform.DORotate(Vector3.zero, 1f);
    }
}
