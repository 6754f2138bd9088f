/*
 * Runs a potion puzzle as a counter in mortarState. Using the branch moves it from 0 to 1. The
 * pestle at 1 crushes the branch, giving 2. The vial at 2 adds liquid, giving 3. The pestle at 3
 * raises the poison and enables this collider. Clicking the mortar shakes the scene, fades in a
 * blur and enables the door collider, and OpenDoor finishes the level.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using DG.Tweening;


public class Level057Mortar : MonoBehaviour, IPointerClickHandler
{
    public Entity pestle, branch, vial;

    public SpriteRenderer branchOnMortar, posionOnMortar, blur;
    public Transform branchWrapper;
    public LocationController controller;
    public Collider2D door;

    public TutorialStar starVial;
    public TutorialStar starBranch;
    public TutorialStar starPestle;
    public TutorialStar starMortar;
    public TutorialStar starDoor;

    private int mortarState;
    private Collider2D collider;

    void Start()
    {
        collider = GetComponent<Collider2D>();

        // The pestle is used twice (states 1 and 3), so it is kept after use until VialUse sets
        // IsDestroy back to true.
        pestle.IsDestroy = false;
        pestle.onUse.AddAction(PestleUse);

        branch.onUse.AddAction(BranchUse);

        vial.onUse.AddAction(VialUse);

        starBranch.Show();
        starMortar.Show();
        starPestle.Show();
        starVial.Show();
    }



    void PestleUse()
    {
        // Crushes the branch, detaches the pestle's obj, and points the vial's obj at this mortar
        // so the vial step can follow.
        if (mortarState == 1)
        {
            branchWrapper.DOScaleY(0.35f, 0.3f);
            pestle.obj = null;
            vial.obj = transform;
            mortarState += 1;
        }
        else if (mortarState == 3)
        {
            starPestle.Complete();

            posionOnMortar.transform.DOScale(1f, 0.3f);
            posionOnMortar.transform.DOLocalMoveY(0.35f, 0.3f);

            // Enables the mortar click, which runs OnPointerClick.
            collider.enabled = true;
            starDoor.Show();
        }

        // Plays for every pestle use, including uses in states where nothing changes.
        AudioManager.Instance.PlaySound("Tap");
    }



    /// <summary>
    /// Has no state check and just advances the counter. The pestle's obj is aimed at the mortar
    /// only once the branch fade ends.
    /// </summary>
    void BranchUse()
    {
        starBranch.Complete();
        AudioManager.Instance.PlaySound("Leaves");
        branchOnMortar.DOFade(1f, 0.3f).OnComplete(() =>
        {
            pestle.obj = transform;
        });

        mortarState += 1;
    }



    /// <summary>
    /// Does nothing outside state 2. It re-targets the pestle for the final crush and lets it be
    /// destroyed after that use.
    /// </summary>
    void VialUse()
    {
        if (mortarState == 2)
        {
            starVial.Complete();
            AudioManager.Instance.PlaySound("Water2");
            branchOnMortar.DOFade(0f, 0.4f).OnComplete(() =>
            {
                pestle.obj = transform;
                pestle.IsDestroy = true;
            }).OnStart(() =>
            {
                posionOnMortar.DOFade(1f, 0.3f);
            });

            mortarState += 1;
        }   
    }


    /// <summary>
    /// The shake starts after 0.3 s. The door collider comes on only when the 1 s blur fade ends,
    /// and this collider is disabled at once so the effect cannot repeat.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        starMortar.Complete();
        AudioManager.Instance.PlaySound("Wind");
        controller.transform.DOShakeRotation(0.7f, new Vector3(0f, 0f, 7f), 5, 90, true).SetDelay(0.3f);
        blur.DOFade(1f, 1f).OnComplete(() =>
        {
            door.enabled = true;
        });

        collider.enabled = false;
    }


    /// <summary>
    /// Public entry point that finishes the level once the door step is done.
    /// </summary>
    public void OpenDoor()
    {
        starDoor.Complete();
        AudioManager.Instance.PlaySound("AxeHit");
        controller.CompleteLevel();
    }
}
