/*
 * A lantern that collects three wisps and is then dragged over the fog to clear it. Each AddWisp
 * moves a wisp inside the lantern to a random spot. At the third wisp the lamp door fades out, the
 * light fades in and the lamp's collider is enabled. While the lamp is dragged within 2.2 units of
 * the fog, each move of more than 0.2 units thins the fog. Once the fog's alpha is 0.3 or lower,
 * the lamp drops away, the fog fades out and the level completes.
 */
using UnityEngine;
using DG.Tweening;

public class Level111Lamp : FreeDrag
{
    public SpriteRenderer lampLight;
    public SpriteRenderer lampDoor;
    public SpriteRenderer fog;
    public TutorialStar star;
    public LocationController controller;

    private SpriteRenderer lamp;
    private int wispCount;
    private Vector3 prePos;
    
    private void Start()
    {
        lamp = GetComponent<SpriteRenderer>();

        onDrag.AddAction(OnDrag);
        
        star.Show();
    }

    public void AddWisp(Transform wisp)
    {
        AudioManager.Instance.PlaySound("Coin");
        
        wisp.GetComponent<Collider2D>().enabled = false;
        wispCount++;
        wisp.SetParent(transform);
        // The random spot has x between 0 and 0.1, y between -0.7 and -0.3 below the lantern's
        // origin, and a fixed z of -0.01.
        Vector3 wispPosInLantern = new Vector3(Random.Range(0.0f, 0.1f), -Random.Range(0.3f, 0.7f), -0.01f);
        wisp.DOScale(0.6f, 0.3f);
        wisp.DOLocalMove(wispPosInLantern, 0.3f);

        if (wispCount >= 3)
        {
            AudioManager.Instance.PlaySound("Wind");
            
            lampDoor.DOFade(0, 0.25f);
            lampLight.DOFade(1, 0.3f);
            lamp.DOFade(0, 0.35f).OnComplete(() =>
            {
                GetComponent<Collider2D>().enabled = true;
            });
        }
    }

    private void OnDrag()
    {
        // prePos starts at zero, so the first move that counts is measured from the local origin.
        if (Vector2.Distance(transform.position, fog.transform.position) < 2.2f && Vector2.Distance(transform.localPosition, prePos) > 0.2f)
        {
            float alpha = fog.color.a;
            if (alpha > 0.3f)
            {
                // Alpha falls by Time.deltaTime/2 on each frame that counts. At 60 fps that is
                // about 0.0083, so going from alpha 1 down to 0.3 takes about 84 such frames. The
                // color is rebuilt as white with the new alpha.
                alpha -= Time.deltaTime/2;
                fog.color = new Color(1, 1, 1, alpha);
                prePos = transform.localPosition;
            }
            else
            {
                star.Complete();

                isComplete = true;
                AudioManager.Instance.PlaySound("Spell");
                GetComponent<Collider2D>().enabled = false;
                transform.DOLocalMoveY(-3.6f, 0.5f).SetDelay(0.5f);
                fog.DOFade(0, 0.5f).OnComplete(() =>
                {
                    controller.CompleteLevel();
                }); 
            }
        }
    }
}
