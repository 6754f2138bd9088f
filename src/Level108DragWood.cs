/*
 * A draggable wood piece. When its drag completes, it disables its collider and fades out, and
 * then, if a key is set, sets the key entity's obj to the locker. HideHolder fades the holder
 * after one second, and the wood fades with it. The star is optional and is null-checked
 * everywhere it is used.
 */
using UnityEngine;
using DG.Tweening;

public class Level108DragWood : Drag
{
    public SpriteRenderer holder;

    public Entity key;

    public Transform locker;

    public TutorialStar star;

    SpriteRenderer rend;

    public override void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        base.Start();
        onComplete.AddAction(HideWood);
        if(star != null)
        { 
            star.Show();
        }
    }

    void HideWood()
    {
        if (star != null)
        {
            star.Complete();
        }
        GetComponent<Collider2D>().enabled = false;
        rend.DOFade(0f, 0.2f).OnComplete(()=> 
        { 
            if(key != null)
            {
                key.obj = locker; 
            }
        });
    }

    public void HideHolder()
    {
        if (star != null)
        {
            star.Complete();
        }
        holder.DOFade(0f, 0.8f).SetDelay(1f).OnStart(()=> 
        {
            rend.DOFade(0f, 0.8f);
        });
    }
}
