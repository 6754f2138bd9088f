/*
 * A wisp that, when its Entity is used, marks itself valid, completes its star, stops taking
 * input, shrinks and fades in. When the fade ends it asks the shared controller to check every
 * wisp.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level109Wisp : MonoBehaviour
{
    public TutorialStar star;
    public Level109WispsController wispsController;
    public bool IsValid { get; private set; }

    private Entity entity;
    
    private void Start()
    {
        entity = GetComponent<Entity>();
        entity.IsDestroy = false;
        entity.IsReturnAfterDestroy = false;
        entity.onUse.AddAction(OnUse);
        star.Show();
    }

    private void OnUse()
    {
        // This is set before the fade starts, so the controller check at the end of the fade
        // counts this wisp.
        IsValid = true;
        star.Complete();
        
        AudioManager.Instance.PlaySound("Leaves");
        GetComponent<Collider2D>().enabled = false;
        entity.enabled = false;
        transform.DOScale(0.7f, 0.3f);
        GetComponent<SpriteRenderer>().DOFade(1, 0.3f).OnComplete(() =>
        {
            wispsController.CheckWisps();
        });
    }
}
