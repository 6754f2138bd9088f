/*
 * Assembles the snowman from nine parts: three balls, broom, hat, scarf, nose and two hands. Each
 * part fades in its sprite when its entity is used. Every use goes through OnShowElement, which
 * counts parts, and the ninth fades out the pond crack before completing the level. Accessories
 * get their targets only through ActiveAllElements, which runs once SnowballId reaches 4 or when
 * the left hand is placed.
 */
using DG.Tweening;
using UnityEngine;

public class Level123Snowman : MonoBehaviour
{
    public SpriteRenderer bottomSnowball;

    public SpriteRenderer middleSnowball;

    public SpriteRenderer topSnowball;

    public SpriteRenderer leftHand;

    public SpriteRenderer rightHand;

    public SpriteRenderer broom;

    public SpriteRenderer hat;

    public SpriteRenderer scarf;

    public SpriteRenderer face;

    public SpriteRenderer nose;

    public Entity bottomSnowballEntity;

    public Entity middleSnowballEntity;

    public Entity topSnowballEntity;

    public Entity broomEntity;

    public Entity hatEntity;

    public Entity scarfEntity;

    public Entity noseEntity;

    public Level123Snow snowController;

    public LocationController controller;

    public SpriteRenderer pondCrack;

    /// <summary>
    /// Counts placed parts. CheckSnowman acts only when it is exactly 9.
    /// </summary>
    private int snowmanCount;

    private Entity leftHandEntity;
    
    private Entity rightHandEntity;

    private void Start()
    {
        bottomSnowballEntity.minDistance = 1;
        bottomSnowballEntity.onUse.AddAction(() =>
        {
            bottomSnowball.DOFade(1, 0.3f);
            OnShowElement();
        });

        middleSnowballEntity.minDistance = 1;
        middleSnowballEntity.onUse.AddAction(() =>
        {
            middleSnowball.DOFade(1, 0.3f);
            OnShowElement();
        });

        topSnowballEntity.minDistance = 1;
        topSnowballEntity.onUse.AddAction(() =>
        {
            topSnowball.DOFade(1, 0.3f);
            face.DOFade(1, 0.3f);
            OnShowElement();
        });

        broomEntity.minDistance = 1;
        broomEntity.onUse.AddAction(() =>
        {
            broom.DOFade(1, 0.3f);
            OnShowElement();
        });

        hatEntity.minDistance = 1;
        hatEntity.onUse.AddAction(() =>
        {
            hat.DOFade(1, 0.3f);
            OnShowElement();
        });


        scarfEntity.minDistance = 1;
        scarfEntity.onUse.AddAction(() =>
        {
            scarf.DOFade(1, 0.3f);
            OnShowElement();
        });

        noseEntity.minDistance = 1;
        noseEntity.onUse.AddAction(() =>
        {
            nose.DOFade(1, 0.3f);
            OnShowElement();
        });
    }

    private void OnShowElement()
    {
        snowmanCount++;
        // Checks before the sound, so the ninth part starts the completion fade and the placing
        // sound on the same frame.
        CheckSnowman();
        AudioManager.Instance.PlaySound("AxeHit");
    }

    /// <summary>
    /// Called when a rolled snowball is used. It advances which ball Level123Snow reveals next and
    /// re-enables its pick-ups.
    /// </summary>
    public void AddElement()
    {
        snowController.SnowballId++;
        snowController.SwitchSnows(true);

        // After three balls SnowballId is 3, so this needs a fourth AddElement. Using the left
        // hand also calls ActiveAllElements.
        if (snowController.SnowballId >= 4)
        {
            ActiveAllElements();
        }
    }

    /// <summary>
    /// Repeated calls assign the same four targets again.
    /// </summary>
    public void ActiveAllElements()
    {
        broomEntity.obj = broom.transform;
        hatEntity.obj = hat.transform;
        scarfEntity.obj = scarf.transform;
        noseEntity.obj = nose.transform;
    }


    /// <summary>
    /// Receives the two leftover pick-ups chosen by Level123Snow.Hands and aims them at the hand
    /// sprites.
    /// </summary>
    public void AddHands(Entity leftHandEntity, Entity rightHandEntity)
    {
        this.leftHandEntity = leftHandEntity;
        this.rightHandEntity = rightHandEntity;

        this.leftHandEntity.obj = leftHand.transform;
        this.rightHandEntity.obj = rightHand.transform;

        this.leftHandEntity.minDistance = 1;
        this.leftHandEntity.onUse.AddAction(() =>
        {
            leftHand.DOFade(1, 0.3f);
            // Placing the left hand also unlocks the accessories, whatever SnowballId is.
            ActiveAllElements();
            OnShowElement();
        });
        
        this.rightHandEntity.minDistance = 1;
        this.rightHandEntity.onUse.AddAction(() =>
        {
            rightHand.DOFade(1, 0.3f);
            OnShowElement();
        });
    }

    private void CheckSnowman()
    {
        if (snowmanCount == 9)
        {
            AudioManager.Instance.PlaySound("Magic");
            // Completion waits for the one-second crack fade to end.
            pondCrack.DOFade(0, 1).OnComplete(()=> {
                controller.CompleteLevel();
            });
        }
    }
}
