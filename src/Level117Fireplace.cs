/*
 * Wires the fireplace puzzle as a chain of Entity uses. Dousing the fire makes the portrait piece
 * the poker's target, and the poker pulls the piece out and makes the fixed portrait the needle's
 * target. The floor needle reveals and enables the fireplace needle, which mends the portrait.
 * Using the mended portrait completes the level, and each step unlocks the next only when its
 * tween ends.
 */
using UnityEngine;
using DG.Tweening;

public class Level117Fireplace : MonoBehaviour
{
    public Entity jarWithWaterEntity;
    public Entity pokerEntity;
    public Entity needleOnFloor;
    public Entity needleOnFireplace;
    public SpriteRenderer fireplace;
    public SpriteRenderer jarOnFire;
    public SpriteRenderer portraitPieceInFire;
    public SpriteRenderer openedPortraitPiece1;
    public SpriteRenderer openedPortraitPiece2;
    public SpriteRenderer portraitFixed;
    public SpriteRenderer framedPortrait;
    public ParticleSystem steamParticles;

    public TutorialStar starFire;
    public TutorialStar starPoker;
    public TutorialStar starNeedleOnFloor;
    public TutorialStar starNeedleOnFireplace;
    public TutorialStar starFixedPortrait;
    public TutorialStar starFramedPortreit;
    public LocationController controller;

    void Start()
    {
        jarWithWaterEntity.onUse.AddAction(delegate()
        {
            jarOnFire.DOFade(1, 0.3f);

            AudioManager.Instance.PlaySound("Steam");
            steamParticles.Play();

            fireplace.DOFade(0, 1f).SetDelay(0.1f).OnComplete(
            delegate()
            {
                // The poker targets the portrait piece only after the fire has faded out.
                pokerEntity.obj = portraitPieceInFire.transform;
            });

            jarOnFire.DOFade(0, 0.5f).SetDelay(0.5f);
        });
        
        pokerEntity.minDistance = 1f;
        pokerEntity.onUse.AddAction(delegate()
        {
            starFire.Complete();
            starPoker.Complete();

            AudioManager.Instance.PlaySound("Spell");
            portraitPieceInFire.transform.DOLocalMove(new Vector3(-0.5f, -1.5f, 0.01f), 0.5f).OnComplete(
            delegate()
            {
                portraitPieceInFire.DOFade(0, 0.35f);

                openedPortraitPiece1.DOFade(1, 0.3f).OnComplete(
                delegate()
                {
                    // The needle can be aimed at the portrait only once the opened piece is
                    // showing.
                    needleOnFireplace.obj = portraitFixed.transform;
                    starFixedPortrait.Show();
                });
            });     
        });

        needleOnFloor.onUse.AddAction(delegate()
        {
            starNeedleOnFloor.Complete();

            AudioManager.Instance.PlaySound("Coin");
            needleOnFireplace.GetComponent<SpriteRenderer>().DOFade(1, 0.3f);
            // The fireplace needle becomes usable only after the floor needle has been used.
            needleOnFireplace.GetComponent<Collider2D>().enabled = true;
        });

        needleOnFireplace.onUse.AddAction(delegate()
        {
            starNeedleOnFireplace.Complete();

            AudioManager.Instance.PlaySound("Leaves");
            openedPortraitPiece1.DOFade(0, 0.42f);
            openedPortraitPiece2.DOFade(0, 0.42f);
            portraitFixed.DOFade(1, 0.4f).OnComplete(
            delegate()
            {
                // The mended portrait accepts use only after it has faded in over 0.4 s.
                portraitFixed.GetComponent<Collider2D>().enabled = true;
            });
        });

        portraitFixed.GetComponent<Entity>().onUse.AddAction(delegate()
        {
            starFixedPortrait.Complete();
            starFramedPortreit.Complete();

            AudioManager.Instance.PlaySound("AxeHit");
            framedPortrait.DOFade(1, 0.3f).OnComplete(
            delegate()
            {
                controller.CompleteLevel();
            });
        });
        
        starFire.Show();
        starPoker.Show();
        starNeedleOnFloor.Show();
        starNeedleOnFireplace.Show();
        // starFixedPortrait is left out here and shown once the portrait piece is opened.
        starFramedPortreit.Show();
    }
}
