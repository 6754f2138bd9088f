/*
 * Runs the knife puzzle: using the knife entity swaps the sitting raven for a flying one, carries
 * the gem off with it, then lowers the third entity and makes it usable.
 */
using UnityEngine;
using DG.Tweening;

public class Level070Gem : MonoBehaviour
{
    public Entity knife;
    public SpriteRenderer gem;
    public SpriteRenderer ravenTree;
    public SpriteRenderer ravenFly;
    public SpriteRenderer threeEntiry;
    public TutorialStar starGem;
    public TutorialStar starKnife;

    private void Start()
    {
        knife.onUse.AddAction(OnUseKnife);
        starGem.Show();
        starKnife.Show();
    }

    void OnUseKnife()
    {
        starKnife.Complete();
        starGem.Complete();
        AudioManager.Instance.PlaySound("Crow");

        gem.transform.DOShakeScale(0.3f, 0.3f, 10, 90, true);
        ravenTree.DOFade(0, 0.3f);
        // The fly-away starts only once the flying raven has faded in over 0.2 s; the gem leaves
        // 0.5 s later, and both head for the same point (-3.9, -0.25).
        ravenFly.DOFade(1, 0.2f).OnComplete(() =>
        {
            ravenFly.transform.DOLocalMove(new Vector3(-3.9f, -0.25f, ravenFly.transform.localPosition.z), 1.5f);
            gem.transform.DOLocalMove(new Vector3(-3.9f, -0.25f, -0.01f), 0.5f).SetDelay(0.5f);
            threeEntiry.transform.DOLocalMoveY(-1.4f, 0.5f).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("AxeHit");
                // The collider is enabled only after the drop finishes, so the entity cannot be
                // hit mid-move.
                threeEntiry.GetComponent<Collider2D>().enabled = true;
            });
        });
    }
}
