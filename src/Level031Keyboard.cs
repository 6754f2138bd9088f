/*
 * Adds hints and an opened-door reveal to the shared keyboard. Any click clears both hints. A
 * correct password disables the collider, runs the base handling, plays the unlock sound and fades
 * the door in after half a second.
 */
using UnityEngine;
using DG.Tweening;

public class Level031Keyboard : Keyboard
{
    public TutorialStar star;
    public TutorialStar starArrow;
    public SpriteRenderer openedDoor;

    private void Start()
    {
        star.Show();
        starArrow.Show();

        onClick += () => {
            star.Complete();
            starArrow.Complete();
        };
    }

    public override void OnCorrectPassword()
    {
        GetComponent<Collider2D>().enabled = false;
        base.OnCorrectPassword();
        AudioManager.Instance.PlaySound("Unlock");
        openedDoor.DOFade(1f, 0.5f).SetDelay(0.5f);
    }
}
