/*
 * Completes the level only when every wisp in the array reports IsValid.
 */
using UnityEngine;

public class Level109WispsController : MonoBehaviour
{
    public Level109Wisp[] wisps;
    public LocationController controller;

    public void CheckWisps()
    {
        for (int i = 0; i < wisps.Length; i++)
        {
            if (!wisps[i].IsValid)
            {
                break;
            }

            // This is reached only after all earlier wisps have passed. With an empty array the
            // loop never runs and nothing completes.
            if (i == wisps.Length - 1)
            {
                controller.CompleteLevel();
            }
        }
    }
}
