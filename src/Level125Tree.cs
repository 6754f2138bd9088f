/*
 * Completes the level once every part has the right toy colors, first disabling all toy colliders.
 * It stops at the first invalid part, so an empty parts array never completes.
 */
using DG.Tweening;
using UnityEngine;

public class Level125Tree : MonoBehaviour
{
    public Level125Part[] parts;

    public Sprite[] colors;

    public LocationController controller;

    public void CheckTree()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            if (!parts[i].IsValidToysColor()) break;
            if(i == parts.Length - 1)
            {
                Complete();
            }
        }
    }

    private void Complete()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].Complete();
        }
        controller.CompleteLevel();
    }
}
