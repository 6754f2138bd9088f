/*
 * A book the player drags along the shelf. When it comes close to another book, that book jumps to
 * this book's resting slot and this book takes over the other's slot. On release it slides back to
 * its own resting slot and asks the controller to check the order.
 */
using DG.Tweening;
using UnityEngine;

public class Level020Drag : FreeDrag
{
    #region PUBLIC_VARS

    public Level020BooksController booksController;
    public float xPos;
    public TutorialStar star;

    #endregion PUBLIC_VARS

    #region PRIVATE_VARS

    /// <summary>
    /// Local-space slot the book returns to on release. A swap exchanges this value between two
    /// books.
    /// </summary>
    private Vector3 startPos;

    #endregion PRIVATE_VARS

    #region UNITY_CALLS

    void Start()
    {
        ChangeStartPos(transform.localPosition);
        onBeginDrag.AddAction(OnBeginDrag);
        onEndDrag.AddAction(OnEndDrag);
        onDrag.AddAction(OnDrag);

        star.Show();
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    public void ChangeStartPos(Vector3 pos)
    {
        startPos = pos;
    }

    private void OnDrag()
    {
        Level020Drag book = booksController.GetBook(this);
        if (book != null)
        {
            // The other book moves to this book's old slot before either slot variable is
            // overwritten. Example: with the dragged book at slot A and the other at B, the other
            // book ends at A and this book records B as its slot.
            book.transform.localPosition = startPos;
            transform.localPosition = book.startPos;
            book.ChangeStartPos(book.transform.localPosition);
            ChangeStartPos(transform.localPosition);
            AudioManager.Instance.PlaySound("HitWood");
        }
    }

    public bool IsValidPos()
    {
        // Accepts a local x within 0.005 of xPos, strict at both ends.
        if (transform.localPosition.x > xPos - 0.005f)
        {
            if (transform.localPosition.x < xPos + 0.005f)
            {
                return true;
            }
        }

        return false;
    }

    private void OnBeginDrag()
    {
        star.Complete();
        // A z of -0.03 brings the dragged book forward. All book colliders go off for the rest of
        // the drag.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -0.03f);
        booksController.Colliders(false);
    }

    private void OnEndDrag()
    {
        // Colliders and the order check wait until the slide back ends, so CheckBooks sees final
        // positions.
        transform.DOLocalMove(startPos, 0.5f).OnComplete(() =>
        {
            booksController.Colliders(true);
            EnableCollidersAndCheck();
        });
    }

    private void EnableCollidersAndCheck()
    {
        booksController.Colliders(true);
        booksController.CheckBooks();
    }

    #endregion MY_METHODS
}
