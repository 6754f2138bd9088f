/*
 * Cauldron puzzle step. Using the spoon slides and tilts the lid, fades in the steam and the part
 * on the spoon, and makes the part clickable. Clicking the part fades out and deactivates the
 * spoon graphic.
 */
using UnityEngine;
using DG.Tweening;

public class Level063Cauldron : MonoBehaviour
{
    public Entity spoon;
    public SpriteRenderer spoonWithPart;
    public SpriteRenderer partRend;
    public SpriteRenderer steam;
    public Transform cap;
    public Level063Part part;

    private void Start()
    {
        spoon.onUse.AddAction(OnUseSpoon);
        part.onClick.AddAction(() =>
        {
            spoonWithPart.DOFade(0f, 0.3f).OnComplete(() =>
            {
                spoonWithPart.gameObject.SetActive(false);
            });
        });
    }

    private void OnUseSpoon()
    {
        AudioManager.Instance.PlaySound("Steam");
        cap.DOLocalMoveX(0.4f, 0.4f);
        // Steam and part appear when the 0.3 s tilt starts, after a 0.2 s delay; the part's
        // collider is enabled only after its fade.
        cap.DORotate(new Vector3(0f, 0f, -20f), 0.3f).SetDelay(0.2f).OnStart(() =>
        {
            steam.DOFade(1f, 0.5f);
            spoonWithPart.DOFade(1f, 0.3f);
            partRend.DOFade(1f, 0.3f).OnComplete(() =>
            {
                partRend.GetComponent<Collider2D>().enabled = true;
            });
            // Disabling the component here does not remove the spoon's use handler.
            enabled = false;
        });
    }
}
