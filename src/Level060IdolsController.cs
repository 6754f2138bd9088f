/*
 * Pairs uncovered idols. The first is held, and the second is compared by id: a match glows both
 * and checks for the end of the level, while a mismatch covers both again.
 */
using UnityEngine;

public class Level060IdolsController : MonoBehaviour
{
    public Level060Idol[] idols;
    public LocationController controller;
    
    /// <summary>
    /// Holds at most two idols; parts[0] == null means no idol is waiting.
    /// </summary>
    private Level060Idol[] parts = new Level060Idol[2];


    public void PutIdol(Level060Idol idol)
    {
        if (parts[0] == null)
        {
            parts[0] = idol;
        }
        else
        {
            parts[1] = idol;

            // On a match, both colliders are disabled so solved idols cannot be reopened, and both
            // slots are cleared before CheckIdols runs.
            if (parts[0].id == parts[1].id)
            {
                for (int a = 0; a < parts.Length; a++)
                {
                    parts[a].GetComponent<Collider2D>().enabled = false;
                    parts[a].Glow();
                    parts[a] = null;
                }

                CheckIdols();

            }
            else 
                for (int a = 0; a < parts.Length; a++)
                {
                    // Mismatched idols are covered again; after the fade they become clickable.
                    parts[a].ChangeIdolState(false);
                    parts[a] = null;
                }
        }
    
    }


    public void CheckIdols()
    {
        // Completes only if every idol is active; it breaks at the first inactive one. An empty
        // array never completes.
        for (int a = 0; a < idols.Length; a++)
        {
            if (!idols[a].IsActive())
                break;

            if (a == idols.Length - 1)
                controller.CompleteLevel();
        }
    }
}
