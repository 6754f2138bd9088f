/*
 * Runs the fox's two-step interaction from Start. Using the net plays a splash and lowers the fish
 * in two moves: after the first, it scales to 0.8 and makes the second move, while a rotation back
 * to zero starts 0.2 s in. Using the fish then shows the fish sprite on the fox, marks the fox
 * active and asks the controller to check the animals.
 */
using DG.Tweening;
using UnityEngine;

public class Level119Fox : MonoBehaviour
{
    public Entity netEntity;

    public Entity fishEntity;

    public SpriteRenderer fishOnFox;

    public Level119AnimalsController controller;

    public bool IsActive { get; private set; } = false;

    private void Start()
    {
        netEntity.onUse.AddAction(() =>
        {
            AudioManager.Instance.PlaySound("Water2");
            fishEntity.transform.DOLocalMoveY(-0.5f, 0.3f).OnComplete(() =>
            {
                fishEntity.transform.DOScale(0.8f, 0.3f);
                fishEntity.transform.DOLocalMoveY(-0.75f, 0.3f).OnComplete(() =>
                {
                    // Once both moves finish, the fish's settled world position is written into
                    // its startPosition field, and only then is its collider turned on.
                    fishEntity.startPosition = fishEntity.transform.position;
                    fishEntity.GetComponent<Collider2D>().enabled = true;
                });
            });
            fishEntity.transform.DORotate(Vector3.zero, 0.3f).SetDelay(0.2f);
        });

        fishEntity.onUse.AddAction(() =>
        {
            AudioManager.Instance.PlaySound("AxeHit");
            fishOnFox.DOFade(1, 0.3f);
            IsActive = true;
            controller.CheckAnimals();
        });
    }
}
