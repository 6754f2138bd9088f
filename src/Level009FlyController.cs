/*
 * Watches the two flies and completes the level when both are active at once. It shows both hints
 * at start.
 */
using DG.Tweening;
using UnityEngine;

public class Level009FlyController : MonoBehaviour 
{
    public Level009Fly leftFly;
    public Level009Fly rightFly;
    public TutorialStar starLeft;
    public TutorialStar starRight;
    public LocationController controller;

    public bool IsComplete { get; private set; }

    void Start()
    {
        starLeft.Show();
        starRight.Show();
    }

    public void CheckFlyers()
    {
        // This runs after each fly press. Setting IsComplete blocks both further presses and the
        // delayed deactivation in Level009Fly.
        if(leftFly.IsActive == true && rightFly.IsActive == true)
        {
            IsComplete = true;
            leftFly.GetComponent<Collider2D>().enabled = false;
            rightFly.GetComponent<Collider2D>().enabled = false;

            starLeft.Complete();
            starRight.Complete();

            // CompleteLevel is called by name 0.5 s later. Disabling this component does not stop
            // that pending Invoke.
            Invoke("OpenDoor", 0.5f);
            enabled = false;
        }
    }

    private void OpenDoor()
    {
        controller.CompleteLevel();
    }
}
