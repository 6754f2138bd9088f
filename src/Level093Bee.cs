/*
 * Lets the player turn on a 3-second magic effect on the bee by clicking, and counts time spent
 * near the jar while it is on. Clicks made while the effect is already on are ignored. When
 * fillingTime runs out, the bee and the jar are both marked complete and the jar returns home.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level093Bee : MonoBehaviour, IPointerClickHandler
{
    public ParticleSystem particles;
    public Level093Jar jar;
    public TutorialStar starBee;

    private SpriteRenderer rend;
    private bool isActive = false;
    private bool isComplete = false;
    private float fillingTime = 2f;
    private void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        starBee.Show();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isActive)
        {
            isActive = true;
            AudioManager.Instance.PlaySound("Spell");
            rend.DOFade(1, 0.3f);
            particles.Play();
            Invoke("DeactiveMagic", 3f);
        }
    }

    private void DeactiveMagic()
    {
        isActive = false;
        rend.DOFade(0, 0.3f);
        particles.Stop();
    }

    private void Update()
    {
        if(!isComplete && isActive)
        {
            if (fillingTime > 0)
            {
                if (Vector2.Distance(transform.position, jar.transform.position) <1f)
                {
                    // The timer only drains while the effect is on and the bee is within 1 world
                    // unit of the jar. It is never reset, so 1.2 s in one activation plus 0.8 s in
                    // another completes it.
                    fillingTime -= Time.deltaTime;
                }
            }
            else
            {
                starBee.Complete();
                AudioManager.Instance.PlaySound("Magic");
                isComplete = true;
                jar.isComplete = true;
                jar.MoveToStartPos();
            }
        }
    }
}
