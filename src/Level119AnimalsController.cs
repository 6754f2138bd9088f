/*
 * Completes the level only when the bear, fox and rabbit all report IsActive; the bear calls
 * CheckAnimals after becoming active.
 */
using UnityEngine;

public class Level119AnimalsController : MonoBehaviour
{
    public Level119Bear bear;
    public Level119Fox fox;
    public Level119Rabbit rabbit;

    public LocationController controller;

    public void CheckAnimals()
    {
        if(bear.IsActive && fox.IsActive && rabbit.IsActive)
        {
            controller.CompleteLevel();
        }
    }
}
