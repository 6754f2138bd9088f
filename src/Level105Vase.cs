/*
 * A vase that, once tilled, tips over, drops to dropPos and shatters into two parts that combine
 * into a final figure. Only after the first part has faded in are the two parts pointed at each
 * other and its collider enabled, so joining is possible only from then on. Combining makes the
 * final part's current position its start position and shows its star. Starting to drag each piece
 * completes that piece's star.
 */
using DG.Tweening;
using UnityEngine;

public class Level105Vase : Till
{
    public Vector3 dropPos;
    public float angle;

    public Entity part;
    public Entity secondPart;
    public Entity finalPart;

    public SpriteRenderer brokenVase;

    public TutorialStar starVase;
    public TutorialStar starPart;
    public TutorialStar starSecondPart;
    public TutorialStar starFullFigure;

    SpriteRenderer rend;

    public override void Start()
    {
        base.Start();
        
        rend = GetComponent<SpriteRenderer>();
        onTillComplete.AddAction(OnTillComplete);
        // Both combine handlers do the same work, so the final part is set up whichever part is
        // the one joined to the other.
        part.onCombine.AddAction(() => 
        { 
            finalPart.startPosition = finalPart.transform.position;

            starFullFigure.Show(); 
        });

        secondPart.onCombine.AddAction(() =>
        {
            finalPart.startPosition = finalPart.transform.position;

            starFullFigure.Show();
        });

        part.onBeginDrag.AddAction(()=> { starPart.Complete(); });
        secondPart.onBeginDrag.AddAction(()=> { starSecondPart.Complete(); });
        finalPart.onBeginDrag.AddAction(()=> { starFullFigure.Complete(); });

        starVase.Show();
        starSecondPart.Show();
    }

    void OnTillComplete()
    {
        starVase.Complete();
        transform.DORotate(new Vector3(0, 0, angle), 0.5f);
        // The move starts 0.2 s into the 0.5 s turn and ends 0.2 s after the turn ends.
        transform.DOLocalMove(dropPos, 0.5f).SetDelay(0.2f).OnComplete(()=> 
        { 
            AudioManager.Instance.PlaySound("Blow");
            AudioManager.Instance.PlaySound("Glass");
            rend.DOFade(0f, 0.2f);
            brokenVase.DOFade(1f, 0.1f);
            part.GetComponent<SpriteRenderer>().DOFade(1f, 0.1f).OnComplete(()=> 
            {
                starPart.Show();
                part.combineWithEntity = secondPart;
                part.obj = secondPart.transform;
                secondPart.obj = part.transform;
                part.GetComponent<Collider2D>().enabled = true;
            });
        });
        
    }
}
