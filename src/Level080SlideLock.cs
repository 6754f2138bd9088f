/*
 * A button that is swiped down to open, after which it takes the key to finish the level. The down
 * swipe animates the button, sets the key Entity's obj to this transform and turns off the
 * collider. Using the key shakes the box, then fades every hidden object and calls CompleteLevel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level080SlideLock : Slide 
{
    public SpriteRenderer openedButton;
    public Entity keyEntity;
    public SpriteRenderer[] hiddenObjects;
    public LocationController controller;
    public Transform box;

    public TutorialStar starBtn;
    public TutorialStar starKey;

    private SpriteRenderer rend;
    
	void Start ()
    {
        starBtn.Show();

        rend = GetComponent<SpriteRenderer>();
        onDownSlide.AddAction(OnDownSlide);

        keyEntity.onUse.AddAction(
            () =>
            {
                starBtn.Complete();
                AudioManager.Instance.PlaySound("Unlock");
                box.DOShakeRotation(.2f, new Vector3(0,0,15),10,90f).OnComplete(()=>
                {
                    HideBox();
                    controller.CompleteLevel();
                }); 
            }
        );

        keyEntity.onBeginDrag.AddAction(() => starKey.Complete());
    }
	
	void OnDownSlide()
    {
        AudioManager.Instance.PlaySound("Magic");
        // The button narrows to half width over 0.1 s, then widens back while it swaps to the
        // opened sprite.
        transform.DOScaleX(0.5f, .1f).OnComplete(()=>
        {
            transform.DOScaleX(1f, .2f);
            rend.DOFade(0f, .2f);
            openedButton.DOFade(1f, .2f);
        });

        // keyEntity.obj is assigned only here, after the slide has happened.
        keyEntity.obj = transform;
        GetComponent<Collider2D>().enabled = false;
    }

    void HideBox()
    {
        for (int i = 0; i < hiddenObjects.Length; i++)
        {
            // Each sprite fades over 0.5 s. An empty array simply fades nothing.
            hiddenObjects[i].DOFade(0f, .5f);
        }
    }

   
}
