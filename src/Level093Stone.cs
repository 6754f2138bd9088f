/*
 * Runs a rock-and-lock sequence. Two seconds after Start the rock drops with a sound and a
 * vibration. Using the jar entity makes the rock rise and then enables the key's collider. Using
 * the key completes the lock, key and jar stars as listed, shakes the door and completes the
 * level.
 */
using UnityEngine;
using DG.Tweening;

public class Level093Stone : MonoBehaviour
{
    public Collider2D key;
    public Entity jarEntity;
    public Transform door;
    public LocationController controller;
    public TutorialStar starLock;
    public TutorialStar starKey;
    public TutorialStar starJar;

    private Animator anim;

    private void Start()
    {
        anim = GetComponent<Animator>();

        jarEntity.onUse.AddAction(() => 
        {
            RockFly();
            starJar.Complete();
        });
        key.GetComponent<Entity>().onUse.AddAction(() => 
        {
            starLock.Complete();
            starKey.Complete();
            AudioManager.Instance.PlaySound("Unlock");
            door.DOShakeScale(0.2f, 0.2f, 10, 90, true);
            controller.CompleteLevel();
        });
        starJar.Show();
        starKey.Show();
        starLock.Show();
        Invoke("DropRock", 2);
    }
    private void DropRock()
    {
        // The animator is switched off before the tween so it does not fight the tween over the
        // rock's position. RockFly turns it back on once the rock has risen.
        anim.enabled = false;
        transform.DOLocalMoveY(-1.85f, 0.4f).SetEase(Ease.InOutExpo).OnComplete(() =>
        {
            PlaySound();
        });
    }

    private void PlaySound()
    {
        AudioManager.Instance.PlaySound("Blow");
        VibrateManager.Instance.Vibrate(0.2f, 100);
    }
    public void RockFly()
    {
        AudioManager.Instance.PlaySound("Spell");
        transform.DOLocalMoveY(-0.673f, 1f).SetEase(Ease.InCirc).OnComplete(() =>
        {
            // The key can only be used after the 1-second rise has finished.
            key.enabled = true;
            anim.enabled = true;
        });
    }
}
