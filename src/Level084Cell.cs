/*
 * Cycles a stack of three card sprites by sliding the outgoing card aside and reordering their
 * depths. NextCard advances currentCard and tweens one card to x = direction. When that tween
 * finishes, it snaps all three back to x 0 with new z values and sets isReady again. isReady stays
 * false meanwhile, so a caller can wait for every cell before stepping. cardCount is raised by one
 * in Start, and that value sets where the cycle wraps.
 */
using DG.Tweening;
using UnityEngine;

public class Level084Cell : MonoBehaviour
{
    public bool isReady { get; private set; }
    public int cardCount;
    public float direction;
    public Transform mainCard;
    public Transform secondCard;
    public Transform thirdCard;

    private int currentCard;

    private void Start()
    {
        // With an inspector value of 3 this gives 4: the first call slides the main card, the
        // second slides the second card, the third slides the third card and wraps currentCard to
        // 0.
        cardCount++;
        isReady = true;
    }

    public void NextCard()
    {
        isReady = false;
        currentCard++;
        // Only the first step slides the main card, then sends it to the back at z 0.03.
        if (currentCard == 1)
        {
            mainCard.DOLocalMoveX(direction, 0.1f).SetEase(Ease.InExpo).
                OnComplete(() => 
                {
                    mainCard.transform.localPosition = new Vector3(0, 0, 0.03f);
                    isReady = true;
                });
        }
        else if (currentCard == cardCount - 1)
        {
            // On the last step the main card sits at z 0.005 while the third card slides away,
            // then returns to the front; currentCard goes back to 0.
            mainCard.transform.localPosition = new Vector3(0, 0, 0.005f);
            ChangeCards(true);
            currentCard = 0;
        }
        else
            ChangeCards(false);
    }

    private void ChangeCards(bool showMainCard)
    {
        // Even steps slide the second card and odd steps slide the third; each callback resets the
        // x position of all three cards to 0.
        if (currentCard % 2 == 0)
            secondCard.DOLocalMoveX(direction, 0.1f).SetEase(Ease.InExpo).
                 OnComplete(() =>
                 {
                     if (showMainCard)
                     {
                         mainCard.transform.localPosition = new Vector3(0, 0, 0);
                         secondCard.transform.localPosition = new Vector3(0, 0, 0.01f);
                         thirdCard.transform.localPosition = new Vector3(0, 0, 0.02f);
                         isReady = true;
                     }
                     else
                     {
                         thirdCard.transform.localPosition = new Vector3(0, 0, 0);
                         secondCard.transform.localPosition = new Vector3(0, 0, 0.01f);
                         mainCard.transform.localPosition = new Vector3(0, 0, 0.02f);
                         isReady = true;
                     }
                 });
        else
            thirdCard.DOLocalMoveX(direction, 0.1f).SetEase(Ease.InExpo).
                OnComplete(() =>
                {
                    if (showMainCard)
                    {
                        mainCard.transform.localPosition = new Vector3(0, 0, 0);
                        secondCard.transform.localPosition = new Vector3(0, 0, 0.01f);
                        thirdCard.transform.localPosition = new Vector3(0, 0, 0.02f);
                        isReady = true;
                    }
                    else
                    {
                        secondCard.transform.localPosition = new Vector3(0, 0, 0);
                        thirdCard.transform.localPosition = new Vector3(0, 0, 0.01f);
                        mainCard.transform.localPosition = new Vector3(0, 0, 0.02f);
                        isReady = true;
                    }
                });
    }

    public void HideCell()
    {
        mainCard.GetComponent<SpriteRenderer>().DOFade(0, 0.8f).SetDelay(0.9f);
        secondCard.GetComponent<SpriteRenderer>().DOFade(0, 0.8f).SetDelay(0.9f);
        thirdCard.GetComponent<SpriteRenderer>().DOFade(0, 0.8f).SetDelay(0.9f);
    }
}
