/*
 * Tracks glasses and, once all report complete, fades in the lights. It then cycles their colours
 * every half second and completes the level one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level045Controller : MonoBehaviour
{
    public Level045Glass[] glasses;
    public LocationController controller;
    public Level045Light[] lights;
    
	public void CheckGlasses ()
    {
		// Breaks at the first incomplete glass, so the else branch runs only at the last index
		// after all earlier glasses passed. An empty glasses array does nothing.
		for (int i = 0; i < glasses.Length; i++)
        {
            if (!glasses[i].IsComplete())
                break;
            else if(i == glasses.Length - 1)
            {
                for (int j = 0; j < lights.Length; j++)
                {
                    lights[j].GetComponent<SpriteRenderer>().DOFade(1f, 0.2f);
                }
                // ActivateLights loops without end; it stops only when this object is destroyed or
                // deactivated.
                StartCoroutine(ActivateLights());
                // Invoke resolves OpenDoor by name.
                Invoke("OpenDoor", 1f);
            }
        }
	}

    void OpenDoor()
    {
        controller.CompleteLevel();
    }

    /// <summary>
    /// The first colour step happens immediately, before the first 0.5 s wait.
    /// </summary>
    public IEnumerator ActivateLights()
    {
        while(true)
        {
            for (int i = 0; i < lights.Length; i++)
            {
                lights[i].ChangeColor();
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
}
