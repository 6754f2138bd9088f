/*
 * Runs the shell game. One second after start it closes all cards; then it picks a random card for
 * the key, parents the key under it, hooks showing and hiding the key onto that card's flips, and
 * lets the Animator play a shuffle. Cards stay unclickable until the shuffle is over. A wrong pick
 * leads back into closing and reshuffling, and the right pick ends the level.
 */
using DG.Tweening;
using UnityEngine;

public class Level021CardController : MonoBehaviour
{
    #region PUBLIC_VARS

    public Level021Card[] cards;
    public Transform key;
    public LocationController controller;

    public int keyState { get; set; }

    #endregion PUBLIC_VARS

    #region PRIVATE_VARS

    /// <summary>
    /// Animator that plays the shuffle; it is enabled only while mixing.
    /// </summary>
    private Animator shuffleCards;
    private int step;

    #endregion PRIVATE_VARS

    #region UNITY_CALLS

    void Start()
    {
        shuffleCards = GetComponent<Animator>();
        shuffleCards.enabled = false;

        Invoke("CloseAllCards", 1);
    }

    #endregion UNITY_CALLS

    #region MY_METHODS

    public void Colliders(bool state)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<Collider2D>().enabled = state;
        }
    }

    public bool IsValidCard(Level021Card card)
    {
        // keyState is the index into cards set by ShuffleCards.
        if (cards[keyState].Equals(card))
        {
            return true;
        }

        return false;
    }

    public void ShuffleCards()
    {
        Colliders(false);
        // Random.Range with int bounds excludes the maximum, so keyState is 0, 1 or 2, and the
        // array needs at least three cards.
        keyState = Random.Range(0, 3);
        key.parent = cards[keyState].transform;
        key.localPosition = new Vector3(0, 0, -0.02f);
        cards[keyState].onOpenCard.AddAction(() => {
            key.gameObject.SetActive(true);
        });
        cards[keyState].onCloseCard.AddAction(() => {
            key.gameObject.SetActive(false);
        });

        // step is 3 to 6 and is counted down by EndMix.
        step = Random.Range(3, 7);
        shuffleCards.enabled = true;
    }

    public void EndMix()
    {
        // Each call lowers step by one, and the call that finds it at 0 stops the Animator and
        // enables the cards. With step 4, the fifth call ends the mix.
        if (step == 0)
        {
            shuffleCards.enabled = false;
            Colliders(true);
        }
        else if (step > 0)
        {
            step--;
        }

    }

    public void OpenCards(Level021Card card)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            if (!cards[i].Equals(card))
            {
                cards[i].OpenCard();
            }
            
            // Every card's star completes, including the tapped card's.
            cards[i].star.Complete();
        }
    }

    public void CloseAllCards()
    {
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].CloseCard();
        }

        key.gameObject.SetActive(false);

        // The new shuffle starts 0.5 s after the closes begin, once the two 0.25 s half-flips are
        // done.
        Invoke("ShuffleCards", 0.5f);
    }

    public void Valid()
    {
        // The 1 s delay lets the other cards' 0.5 s open flips finish before the unlock shake.
        transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).SetDelay(1).OnStart(() =>
            {
                AudioManager.Instance.PlaySound("Unlock");
            })
            .OnComplete(() =>
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    cards[i].HideCard();
                }

                key.GetComponent<SpriteRenderer>().DOFade(0, 0.8f);

                controller.CompleteLevel();
            });
    }

    #endregion MY_METHODS
}
