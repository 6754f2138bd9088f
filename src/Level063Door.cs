/*
 * Door that opens when every part sprite on it is enabled. It plays a sound, completes the level
 * and fades the parts out after 0.5 s.
 */
using UnityEngine;
using DG.Tweening;


public class Level063Door : MonoBehaviour
{
    public SpriteRenderer[] partsOnDoor;
    public LocationController controller;

    public void CheckParts()
    {
        // Breaks at the first disabled renderer, so completion needs all parts; an empty array
        // never completes.
        for (int a = 0; a < partsOnDoor.Length; a++)
        {
            if (!partsOnDoor[a].enabled)
                break;

            if (a == partsOnDoor.Length - 1)
            {
                AudioManager.Instance.PlaySound("Spell");
                controller.CompleteLevel();
                // Called by method name after 0.5 s, so the fade starts after the level is marked
                // complete.
                Invoke("OpenDoor", 0.5f);
            }  
        }
    }

    private void OpenDoor()
    {
        for (int a = 0; a < partsOnDoor.Length; a++)
            partsOnDoor[a].DOFade(0f, 0.8f);
    }
}
