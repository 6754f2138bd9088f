/*
 * A hook dragged with the base Drag behaviour. Using the weight entity fades in the weight and
 * enables the hook's collider once the fade ends. Dragging the hook moves the rope curtain. The
 * base Drag's onComplete enables the button collider and shows the button's star.
 */
using UnityEngine;
using DG.Tweening;

public class Level048Hook : Drag
{
    public Entity weightEntity;
    public SpriteRenderer weight;
    public Transform ropCurtain;
    public Collider2D button;
    public TutorialStar starWeightEntity;
    public TutorialStar starHook;
    public TutorialStar starButton;
    float startPosY;
    float dist;

    public override void Start ()
    {
        // base.Start runs first so the Drag base is set up before handlers are added to its onDrag
        // and onComplete.
        base.Start();
        // Captured before OnUse's 0.1 nudge, so that nudge counts in later drag offsets.
        startPosY = transform.localPosition.y;
        weightEntity.onUse.AddAction(OnUse);
        onDrag.AddAction(OnDrag);
        onComplete.AddAction(OnComplete);
        starWeightEntity.Show();
        starHook.Show();
    }

    void OnUse()
    {
        starWeightEntity.Complete();
        starHook.Complete();
        weight.DOFade(1f, 0.3f).OnComplete(() =>
        {
            GetComponent<Collider2D>().enabled = true;
        });
        transform.DOLocalMoveY(transform.localPosition.y - 0.1f, 0.5f).SetEase(Ease.OutElastic);
        ropCurtain.DOLocalMoveY(ropCurtain.localPosition.y + 0.1f, 0.5f).SetEase(Ease.OutElastic);
    }

    void OnDrag()
    {
        // Curtain local Y = 2.5 + how far the hook sits below its start. Example: a hook 0.4 below
        // start puts the curtain at 2.9.
        dist = startPosY - transform.localPosition.y;
        dist = dist + 2.5f;
        ropCurtain.localPosition = new Vector3(ropCurtain.localPosition.x, dist, ropCurtain.localPosition.z);
    }

    void OnComplete()
    {
        button.enabled = true;
        starButton.Show();
    }
}
