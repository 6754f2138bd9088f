/*
 * Opens the box when the lever is clicked. The closed box fades to the opened one, and after a 0.5
 * s delay the doll pops in with vibration and a shake. The key hint is then shown, and the key
 * fades in before its collider is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level008Lever : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer openedBox;
    public SpriteRenderer closedBox;
    public SpriteRenderer doll;
    public SpriteRenderer key;
    public TutorialStar starBox;
    public TutorialStar starKey;

    public void OnPointerClick(PointerEventData eventData)
    {
        starBox.Complete();
        transform.DOShakeScale(0.2f, 0.2f, 10, 90, true);

        AudioManager.Instance.PlaySound("Tap");

        closedBox.DOFade(0f, 0.3f);
        openedBox.DOFade(1f, 0.2f).OnComplete(() =>
        {
            // The doll's fade waits for the opened box to finish fading, and then waits another
            // 0.5 s before starting.
            doll.DOFade(1f, 0.3f).SetDelay(0.5f).OnStart(() =>
            {
                VibrateManager.Instance.Vibrate(0.2f, 100);
                doll.transform.DOShakeScale(1f, 0.5f, 10, 90, true);
                starKey.Show();
                AudioManager.Instance.PlaySound("AxeHit");

                key.DOFade(1f, 0.3f).OnComplete(() =>
                    {
                        key.GetComponent<Collider2D>().enabled = true;
                    });
            });
        });

        // The collider and component are disabled right away, not at the end of the chain, so a
        // second click cannot restart the sequence.
        GetComponent<Collider2D>().enabled = false;
        enabled = false;
    }
}
