/*
 * A password keyboard whose clicks flash its sprite out and back to 0.4 alpha. On a correct
 * password it hides the monocle and clears its IsUse flag, then runs the base handling. It then
 * fades out, turns off its collider, calls Numbers(false) on each linked number and disables
 * itself.
 */
using UnityEngine;
using DG.Tweening;

public class Level096Keyboard : Keyboard
{
    public TutorialStar starKeyboard;
    public GameObject monocle;
    public Level096Number[] numbers;

    private SpriteRenderer rend;
    private new Collider2D collider;

    private void OnEnable()
    {
        rend = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();
    }
    private void Start()
    {
        onClick += OnClick;
        starKeyboard.Show();
    }

    private void OnClick()
    {
        starKeyboard.Complete();
        rend.DOFade(0, 0.2f).OnComplete(() =>
        {
            rend.DOFade(0.4f, 0.2f).SetDelay(0.2f);
        });
    }

    public override void OnCorrectPassword()
    {
        monocle.SetActive(false);
        monocle.GetComponent<Level096Monocle>().IsUse = false;
        base.OnCorrectPassword();
        rend.DOFade(0, 0.2f);
        collider.enabled = false;
        for(int i = 0; i < numbers.Length; i++)
        {
            numbers[i].Numbers(false);
        }
        enabled = false;
    }
}
