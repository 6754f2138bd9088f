/*
 * Clicking the loose cellar door moves and straightens it onto its spot in the wall. The wall
 * version then fades in and gets its collider while this one fades out.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level032Cellar : MonoBehaviour, IPointerClickHandler
{
    public SpriteRenderer cellarInWall;
    public TutorialStar starCellar;

    private void Start()
    {
        starCellar.Show();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        starCellar.Complete();

        AudioManager.Instance.PlaySound("Tap");
        // The collider is disabled right away so the move cannot be started twice.
        GetComponent<Collider2D>().enabled = false;

        transform.DOMove(cellarInWall.transform.position, 1f);
        transform.DORotate(Vector3.zero, 0.7f).SetDelay(0.3f).OnComplete(() => {
            cellarInWall.DOFade(1f, 0.3f).OnComplete(() => {
                cellarInWall.GetComponent<Collider2D>().enabled = true;
            });
            GetComponent<SpriteRenderer>().DOFade(0f, 0.4f);
        });
        
    }
}
