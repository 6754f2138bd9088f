/*
 * Runs a bottle puzzle: a torch heats the bottle, water from a jar cracks it, shaking the phone
 * breaks it, and the freed key opens the door. The torch calls HeatGlass or CoolingGlass every
 * frame, and both move one shared heat alpha up or down. Once the bottle is fully heated, the
 * torch is retired and the jar entity's obj is set to this bottle. Using the jar then leads to the
 * shake controller being activated, whose completion calls BreakBottle; using the key completes
 * the level.
 */
using UnityEngine;
using DG.Tweening;

public class Level102Bottle : MonoBehaviour
{
    public SpriteRenderer torch;
    public SpriteRenderer bottleHeated;
    public SpriteRenderer jarWater;
    public SpriteRenderer glassShatters;
    public SpriteRenderer bottleCraked;
    public SpriteRenderer bottleTopPart;
    public Entity jarEntity;
    public Entity keyEntity;

    public Level102ShakePhone shakeController;
    public LocationController controller;
    public Transform door;

    public ParticleSystem steam;

    public TutorialStar starLock;
    public TutorialStar starKey;
    public TutorialStar starTorch;
    public TutorialStar starJar;

    float heatBottleAlpha;

    SpriteRenderer rend;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<SpriteRenderer>();

        // The water, crack, steam and water-out fades are chained by OnComplete, so the shake only
        // becomes active after the water has faded back out.
        jarEntity.onUse.AddAction(() =>
        {
            AudioManager.Instance.PlaySound("Water2");
            jarWater.DOFade(1f, 0.2f).OnComplete(()=> 
            {
                bottleCraked.DOFade(1f, 0.2f).OnComplete(()=> 
                {
                    steam.Play();
                    AudioManager.Instance.PlaySound("Steam");
                    jarWater.DOFade(0f, 0.1f).OnComplete(()=>
                    {
                        shakeController.Activate();
                    }); 
                }); 
            });
        });
        keyEntity.minDistance = 1f;
        keyEntity.onUse.AddAction(()=> 
        {
            starKey.Complete();
            starLock.Complete();

            AudioManager.Instance.PlaySound("Unlock");
            door.DOShakeScale(0.2f, 0.2f).OnComplete(()=> 
            {
                controller.CompleteLevel();
            });
        });


        starLock.Show();
        starKey.Show();
        starJar.Show();
        starTorch.Show();        
    }

    public void HeatGlass()
    {
        // Heat rises by half the frame time, so from 0 it takes about two seconds of steady
        // contact to reach 1; CoolingGlass falls at a quarter, about four seconds from full to
        // empty.
        if(heatBottleAlpha < 1)
        {
            heatBottleAlpha += Time.deltaTime/2;
            bottleHeated.color = new Color(1, 1, 1, heatBottleAlpha);
        }
        else 
        {
            // HeatGlass keeps being called while the torch fades near the bottle, so the
            // isComplete guard lets the sound and star happen only on the first call that finds
            // the bottle fully heated.
            if(!torch.GetComponent<Level102Torch>().isComplete)
            {
                AudioManager.Instance.PlaySound("Magic");
                starTorch.Complete();
            }
            torch.GetComponent<Level102Torch>().isComplete = true;
            torch.DOFade(0f, 0.2f).OnComplete(()=> 
            { 
                torch.gameObject.SetActive(false); 
                jarEntity.obj = transform;
            });
            
        }
    }

    public void CoolingGlass()
    {
        if(heatBottleAlpha > 0)
        {
            heatBottleAlpha -= Time.deltaTime / 4;
            bottleHeated.color = new Color(1, 1, 1, heatBottleAlpha);
        }
    }

    public void BreakBottle()
    {
        // The key is made kinematic before the bottle falls, and at the end of this method its
        // polygon collider is swapped for the box collider and its entity is enabled.
        keyEntity.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        bottleTopPart.DOFade(1f, 0.1f);
        rend.DOFade(0f, 0.1f).OnComplete(()=> 
        { 
            transform.DOLocalMoveY(-3f, 0.3f).OnComplete(()=>
            {
                AudioManager.Instance.PlaySound("Blow");
                AudioManager.Instance.PlaySound("Glass");
                bottleCraked.DOFade(0f, 0.1f);
                bottleHeated.DOFade(0f, 0.1f);
                glassShatters.DOFade(1f, 0.1f).OnComplete(()=> 
                { 
                    // Stores where the key sits once the shards are shown as the key entity's
                    // start position.
                    keyEntity.startPosition = keyEntity.transform.position; 
                }); 
            }); 
        });
        keyEntity.GetComponent<PolygonCollider2D>().enabled = false;
        keyEntity.GetComponent<BoxCollider2D>().enabled = true;
        keyEntity.enabled = true;
    }
}
