/*
 * Acts as the trigger that the small heads report to. Once every head is open, it retires the sun,
 * which loses its collider and slides and fades away. It then tells the lock to open the big head
 * and disables itself.
 */
using UnityEngine;
using DG.Tweening;

public class Level007Trigger : MonoBehaviour
{
    public string validValue;
    public Level007Head[] heads;
    public LocationController controller;
    public Collider2D sun;
    public Level007Lock lockController;

    private string currentValue;

    public void CheckHeads()
    {
        // The loop breaks at the first closed head, and the reveal runs only when the last index
        // is reached. An empty array never reveals.
        for (int i = 0; i < heads.Length; i++)
        {
            if (!heads[i].IsOpen)
                break;

            if (i == heads.Length - 1)
            {
                sun.enabled = false;
                sun.transform.DOLocalMoveY(-0.033f, 0.5f).SetEase(Ease.InOutExpo);
                sun.GetComponent<SpriteRenderer>().DOFade(0f, 0.5f);

                lockController.OpenBigHead();
                enabled = false;
            }
        }
    }
}
