/*
 * A cell holds two shield parts as its children. It can find a child by its shield state or return
 * its first two children as parts, and on completion it completes its star and marks both parts
 * complete.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level110Cell : MonoBehaviour
{
    public TutorialStar star;

    private void Start()
    {
        star.Show();
    }

    /// <summary>
    /// Returns the first child whose shieldState equals the argument, or null if there is none. It
    /// expects every child to carry a Level110ShieldPart.
    /// </summary>
    public Level110ShieldPart GetShieldPart(Level110ShieldPartState shielPartState)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Level110ShieldPart current = transform.GetChild(i).GetComponent<Level110ShieldPart>();
            if (current.shieldState.Equals(shielPartState))
            {
                return current;
            }
        }

        return null;
    }

    public Level110ShieldPart[] GetParts()
    {
        // Only the first two children are read. Returns null if either of them lacks a
        // Level110ShieldPart.
        Level110ShieldPart[] parts = new Level110ShieldPart[2];
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = transform.GetChild(i).GetComponent<Level110ShieldPart>();
            if (parts[i] == null)
            {
                return null;
            }
        }
        return parts;
    }

    public void OnComplete()
    {
        star.Complete();
        
        Level110ShieldPart[] parts = GetParts();
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].isComplete = true;
        }
    }
}
