/*
 * Counts carrots used on the rabbit. Each use fades in the next carrot sprite in array order, and
 * the third use marks the rabbit active and asks the controller to check the animals.
 */
using DG.Tweening;
using UnityEngine;

public class Level119Rabbit : MonoBehaviour
{
    public Entity[] carrotsEntity;

    public SpriteRenderer[] carrotsRend;

    public Level119AnimalsController controller;

    public bool IsActive { get; private set; } = false;

    private int carrotId;

    private void Start()
    {
        for (int i = 0; i < carrotsEntity.Length; i++)
        {
            carrotsEntity[i].onUse.AddAction(AddCarrot);
        }
    }

    private void AddCarrot()
    {
        AudioManager.Instance.PlaySound("AxeHit");
        carrotsRend[carrotId].DOFade(1, 0.3f);
        carrotId++;
        // Exact equality makes the check fire once, on the third use.
        if (carrotId == 3)
        {
            IsActive = true;
            controller.CheckAnimals();
        }
    }
}
