/*
 * Collects button values through the base Value; a wrong code blocks input, plays the bunny
 * animation and resets button colors, while the right code disables the buttons and drops in a key
 * that can then be used.
 */
using UnityEngine;
using DG.Tweening;

public class Level074ButtonController : Value
{
    public Level074Button[] buttons;
    public SpriteRenderer key;
    public Animator bunnyAnim;
    public TutorialStar starKey;

    public bool IsActive { get; private set; }

    private void Start()
    {
        notCorrectValue.AddAction(OnNotCorrect);
        onComplete.AddAction(OnComplete);
        IsActive = true;
    }

    void OnNotCorrect()
    {
        // Input stays blocked until Activate is called.
        IsActive = false;
        bunnyAnim.SetTrigger("Show");
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].rend.DOKill(true);
            buttons[i].ChangeColor(Color.white);
        }
    }

    public void Activate()
    {
        IsActive = true;
    }

    void OnComplete()
    {
        IsActive = false;
        AudioManager.Instance.PlaySound("Spell");

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].star.Complete();
            buttons[i].GetComponent<Collider2D>().enabled = false;
            buttons[i].rend.DOKill(true);
            buttons[i].ChangeColor(Color.white);
        }

        // Both chains start when the key has faded in: the bounce ends at 0.6 s and records
        // startPosition, the scale chain ends at 0.7 s and only then enables the collider and
        // shows the star.
        key.DOFade(1, 0.2f).OnComplete(() =>
        {
            key.transform.DOLocalMoveY(-1.2f, 0.2f).OnComplete(() => 
            {
                key.transform.DOLocalMoveY(-1.39f, 0.2f).OnComplete(() => 
                {
                    key.GetComponent<Entity>().startPosition = key.transform.position;
                });
            });
            key.transform.DOScale(1.2f, 0.2f).OnComplete(() => 
            {
                key.transform.DOScale(0.8f, 0.3f).OnComplete(() => 
                {
                    key.GetComponent<Collider2D>().enabled = true;
                    starKey.Show();
                });
            });
        });
    }
}
