/*
 * One card of a shell game. A tap disables all cards and flips this card open; 0.5 s later the
 * other cards open too, and the controller judges whether the key was under this card. A right
 * pick hands off to the controller's win sequence, while a wrong one closes all cards after a
 * second, which starts a new shuffle. onOpenCard and onCloseCard hold one-shot actions that the
 * controller attaches to show or hide the key.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level021Card : MonoBehaviour, IPointerClickHandler
{
    #region PUBLIC_VARS

    public GameObject emptyCard;
    public Level021CardController cardController;
    public EngineEvent onOpenCard;
    public EngineEvent onCloseCard;
    public TutorialStar star;

    #endregion PUBLIC_VARS

    #region UNITY_CALLS

    /// <summary>
    /// Created in Awake so they exist before the controller's shuffle adds actions to them.
    /// </summary>
    void Awake()
    {
        onOpenCard = new EngineEvent();
        onCloseCard = new EngineEvent();
    }

    void Start()
    {
        star.Show();
    }

    #endregion UNITY_CALLS

    #region INTERFACE_METHODS

    public void OnPointerClick(PointerEventData eventData)
    {
        cardController.Colliders(false);

        transform.DOShakeScale(0.2f, 0.1f, 10, 90, true).OnComplete(() =>
        {
            OpenCard();
            Invoke("OpenCards", 0.5f);
        });
    }

    #endregion INTERFACE_METHODS

    #region MY_METHODS

    private void OpenCards()
    {
        cardController.OpenCards(this);

        if (cardController.IsValidCard(this))
        {
            cardController.Valid();
        } 
        else
        {
            Invoke("CloseCards", 1f);
        }
    }


    private void CloseCards()
    {
        // CloseAllCards runs only if no close action is queued on this card. The key card keeps
        // its hide action queued until its next close.
        if (onCloseCard.GetCount() == 0)
        {
            cardController.CloseAllCards();
        }
    }

    public void OpenCard()
    {
        AudioManager.Instance.PlaySound("Tap");
        // Scales x to 0, switches emptyCard and runs the queued actions at the edge-on moment,
        // then scales back to 1. ClearActions makes each attached action fire once.
        transform.DOScaleX(0, 0.25f).OnComplete(() =>
        {
            emptyCard.SetActive(true);

            if (onOpenCard != null)
            {
                onOpenCard.Execute();
                onOpenCard.ClearActions();
            }

            transform.DOScaleX(1, 0.25f);
        });
    }

    public void CloseCard()
    {
        transform.DOScaleX(0, 0.25f).OnComplete(() =>
        {
            emptyCard.SetActive(false);
            if (onCloseCard != null)
            {
                onCloseCard.Execute();
                onCloseCard.ClearActions();
            }
            transform.DOScaleX(1, 0.25f);
        });
    }

    public void HideCard()
    {
        GetComponent<SpriteRenderer>().DOFade(0, 0.8f);
        emptyCard.GetComponent<SpriteRenderer>().DOFade(0, 0.9f);
    }

    #endregion  

}
