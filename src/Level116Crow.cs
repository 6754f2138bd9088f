/*
 * Starts the wisp chain. The first wisp reveals the crow's wisp and makes the crow clickable.
 * Clicking the crow makes it fly away and arms its wisp, and clicking that wisp reveals the
 * stone's wisp and enables the stone collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level116Crow : MonoBehaviour, IPointerClickHandler
{
    public Level116Wisp firstWisp;
    public Level116Wisp crowWisp;
    public Level116Wisp stoneWisp;
    public SpriteRenderer flyingCrow;
    public Collider2D stone;

    private Collider2D crowCollider;
    private SpriteRenderer rend;

    private void Start()
    {
        crowCollider = GetComponent<Collider2D>();
        rend = GetComponent<SpriteRenderer>();

        firstWisp.star.Show();
        firstWisp.onClick.AddAction(
        delegate ()
        {
            crowWisp.star.Show();
            crowWisp.ShowWisp();

            crowCollider.enabled = true;
        });

        crowWisp.onClick.AddAction(
        delegate ()
        {
            stoneWisp.star.Show();
            stoneWisp.ShowWisp();

            stone.enabled = true;
        });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The crow flies off once, so a later click cannot bring its spent wisp back.
        crowCollider.enabled = false;
        AudioManager.Instance.PlaySound("Crow");

        rend.DOFade(0, 0.25f);

        flyingCrow.DOFade(1, 0.2f).OnComplete(
        delegate ()
        {
            // The crow's wisp becomes clickable only after the flying sprite has faded in over 0.2
            // s.
            transform.DOLocalMove(new Vector3(3f, 4.5f, -0.07f), 1f);
            crowWisp.ActivateWisp(true);
        });
    }
}
