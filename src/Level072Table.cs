/*
 * Egg-breaking sequence: ShowTable brings the table in and enables the egg, TapEgg counts hits
 * until the egg splits and shows the needle, and TapNidle removes the needle, shrinks the table
 * and swaps koshei for a flying crow before completing the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level072Table : MonoBehaviour
{
    public Collider2D boxEgg;
    public Collider2D egg;
    public Transform leftEggPart;
    public Transform rightEggPart;
    public SpriteRenderer nidle;
    public SpriteRenderer koshei;
    public SpriteRenderer crow;
    public LocationController controller;
    public TutorialStar starBoxEgg;
    public TutorialStar starNidel;

    private int eggTapCount;
    private bool isBrakeEgg;

    public void ShowTable()
    {
        AudioManager.Instance.PlaySound("Magic");
        // The box egg's collider is turned off first so it cannot be hit while fading.
        boxEgg.enabled = false;
        boxEgg.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
        transform.DOScale(1, 0.3f);
        transform.DOLocalMoveY(0, 0.3f).OnComplete(() => 
        {
            egg.enabled = true;
            starNidel.Show();
        });
        starBoxEgg.Complete();
    }

    public void TapEgg()
    {
        if (!isBrakeEgg)
        {
            AudioManager.Instance.PlaySound("Iron");

            // eggTapCount rises only when a shake finishes, with the collider off meanwhile, so
            // rapid taps cannot skip ahead: taps one to five see counts 0 to 4 and shake, and the
            // sixth sees 5 and breaks the egg.
            if (eggTapCount < 5)
            {
                egg.enabled = false;
                egg.DOKill(true);
                egg.transform.DOShakePosition(0.3f, new Vector2(0.2f, 0.2f), 10, 90, false, true).OnComplete(() =>
                {
                    eggTapCount++;
                    egg.enabled = true;
                });
            }
            else
            {
                AudioManager.Instance.PlaySound("AxeHit");
                // Set before the break animation so no later call repeats it.
                isBrakeEgg = true;
                egg.enabled = false;
                egg.transform.DOLocalMoveY(egg.transform.localPosition.y + 0.3f, 0.2f).OnComplete(() =>
                {
                    leftEggPart.DOLocalMoveX(leftEggPart.localPosition.x - 0.4f, 0.3f);
                    leftEggPart.DORotate(new Vector3(0, 0, 35), 0.3f);
                    rightEggPart.DOLocalMoveX(rightEggPart.localPosition.x + 0.4f, 0.3f);
                    rightEggPart.DORotate(new Vector3(0, 0, -35), 0.3f);
                    // localPosition is read here, after the 0.3 hop, so this returns the egg to
                    // its original height.
                    egg.transform.DOLocalMoveY(egg.transform.localPosition.y - 0.3f, 0.2f);
                    nidle.DOFade(1, 0.5f).OnComplete(() =>
                    {
                        nidle.GetComponent<Collider2D>().enabled = true;
                    });
                });
            }
        }
    }

    public void TapNidle()
    {
        starNidel.Complete();
        AudioManager.Instance.PlaySound("Tap");
        nidle.GetComponent<Collider2D>().enabled = false;
        nidle.transform.DOLocalMoveY(nidle.transform.localPosition.y + 0.2f, 0.2f);
        nidle.DOFade(0, 0.3f).OnComplete(() => 
        {
            // Everything after this runs once the needle has faded out; the level completes when
            // koshei has shrunk to zero, 0.35 s later, while its spin, fade and the crow flight
            // continue.
            nidle.gameObject.SetActive(false);
            transform.DOScale(0, 0.3f);
            transform.DOLocalMoveY(-1.9f, 0.3f);
            AudioManager.Instance.PlaySound("Crow");
            crow.DOFade(1, 0.3f);
            koshei.transform.DOScale(0, 0.35f).OnComplete(() =>
            {
                controller.CompleteLevel();
            });
            koshei.transform.DORotate(new Vector3(0,0,359), 1, RotateMode.FastBeyond360).SetDelay(0.1f);
            koshei.DOFade(0, 0.1f).SetDelay(0.1f);
            crow.transform.DOLocalMove(new Vector3(-4, 2.3f, crow.transform.localPosition.z), 1.5f).SetDelay(0.25f);
        });
    }
}
