/*
 * Coordinates the draggable books of a shelf puzzle. It finds a book standing in the same column
 * as a dragged one so the two can swap, and it switches all book colliders together. Once every
 * book sits at its target x, it opens the door.
 */
using UnityEngine;
using DG.Tweening;

public class Level020BooksController : MonoBehaviour
{
    #region PUBLIC_VARS

    public Level020Drag[] books;
    public LocationController controller;
    public SpriteRenderer shadow;

    #endregion PUBLIC_VARS

    #region MY_METHODS

    /// <summary>
    /// Returns the first other book whose world x lies within 0.15 of the given book, or null. The
    /// given book itself is skipped, so it never matches itself.
    /// </summary>
    public Level020Drag GetBook(Level020Drag book)
    {
        for (int i = 0; i < books.Length; i++)
        {
            if (!books[i].Equals(book))
            {
                if (Mathf.Abs(book.transform.position.x - books[i].transform.position.x) < 0.15f)
                {
                    return books[i];
                }
            }
        }

        return null;
    }

    public void Colliders(bool active)
    {
        for (int i = 0; i < books.Length; i++)
        {
            books[i].GetComponent<Collider2D>().enabled = active;
        }
    }

    public void CheckBooks()
    {
        // The door opens only if the loop reaches the last index without a break, meaning every
        // book passes IsValidPos. An empty array never opens it.
        for (int i = 0; i < books.Length; i++)
        {
            if (!books[i].IsValidPos())
            {
                break;
            }

            if (i == books.Length - 1)
            {
                Colliders(false);
                AudioManager.Instance.PlaySound("Unlock");
                transform.DOShakeScale(0.3f, 0.1f, 10, 90, true);
                // OpenDoor runs 0.5 s later, after the shake. Colliders stay off, so no drag can
                // disturb the solved order.
                Invoke("OpenDoor", 0.5f);
            }
        }
    }

    private void OpenDoor()
    {
        shadow.DOFade(0, 0.8f);

        for (int i = 0; i < books.Length; i++)
        {
            books[i].GetComponent<SpriteRenderer>().DOFade(0, 1f);
        }

        controller.CompleteLevel();
    }

    #endregion MY_METHODS
}
