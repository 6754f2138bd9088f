/*
 * A draggable snowball that grows while dragged within 1.5 units of its snow patch, until its x
 * scale reaches ballSize. It then sets its inherited isComplete flag, enables its Entity, shrinks
 * its collider radius and fades the patch out. Using the ball tells the snowman to advance to the
 * next ball.
 */
using DG.Tweening;
using UnityEngine;

public class Level123Snowball : FreeDrag
{
    public float ballSize;

    public SpriteRenderer snow;

    public Level123Snow snowController;

    private void Start()
    {
        onDrag.AddAction(OnDrag);
        GetComponent<Entity>().onUse.AddAction(()=> {
            snowController.snowman.AddElement();
        });
    }

    private void OnDrag()
    {
        if (ballSize > transform.localScale.x)
        {
            if (Vector2.Distance(transform.position, snow.transform.position) < 1.5f)
            {
                // Scale grows by the frame time and the patch alpha falls by the same amount. For
                // example, a ball growing from 0.2 to 1.0 takes 0.8 off the alpha.
                var scale = transform.localScale.x + Time.deltaTime;
                transform.localScale = new Vector3(scale, scale, 1);
                snow.color = new Color(1, 1, 1, snow.color.a - Time.deltaTime);
            }
        }
        else
        {
            isComplete = true;
            GetComponent<Entity>().enabled = true;
            GetComponent<CircleCollider2D>().radius = 0.4f;
            AudioManager.Instance.PlaySound("Spell");
            snow.DOFade(0, 0.3f);
        }
    }

    /// <summary>
    /// Called by Level123Snow when this ball's turn comes, making it visible and clickable.
    /// </summary>
    public void ShowSnowball()
    {
        GetComponent<SpriteRenderer>().DOFade(1, 0.3f);
        GetComponent<Collider2D>().enabled = true;
    }
}
