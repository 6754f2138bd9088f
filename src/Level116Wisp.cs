/*
 * A clickable wisp that completes its star, disables its own collider and raises onClick. Showing
 * it and making it clickable are separate calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level116Wisp : MonoBehaviour, IPointerClickHandler
{
    public EngineEvent onClick;
    public TutorialStar star;

    private void Awake()
    {
        // Replaces any serialized value, so listeners must be added in Start or later, as the
        // level scripts do.
        onClick = new EngineEvent();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        star.Complete();

        ActivateWisp(false);

        transform.DOShakeScale(0.2f, 0.2f, 10, 90, true);
        AudioManager.Instance.PlaySound("Spell");

        if(onClick != null)
        {
            onClick.Execute();
        }
    }

    public void ShowWisp()
    {
        GetComponent<SpriteRenderer>().DOFade(1, 1f);
    }
    
    public void ActivateWisp(bool isAtivate)
    {
        GetComponent<Collider2D>().enabled = isAtivate;
    }
}
