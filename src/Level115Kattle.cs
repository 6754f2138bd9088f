/*
 * Drives the kettle for the potion level on top of the inherited Value checker and reacts to its
 * valid, incorrect and completion events. OpenKattle must run before the glasses can be used on
 * the kettle, because it points each glass's Entity at this transform. GetColor supplies the
 * mixture colours that Level115EmptyGlass uses.
 */
using UnityEngine;
using DG.Tweening;

public class Level115Kattle : Value
{
    public Transform kattleCap;
    public SpriteRenderer steam;
    public SpriteRenderer bubbles;
    public Level115EmptyGlass[] glasses;
    public LocationController controller;
    public TutorialStar[] potionStars;
    public TutorialStar starKattle;
    public Collider2D[] allPotions;
    public ParticleSystem steamParticles;

    private void Start()
    {
        notCorrectValue.AddAction(OnNotCorrect);
        onComplete.AddAction(OnComplete);
        onPutValidValue.AddAction(OnPutValidValue);

        for(int i = 0; i < potionStars.Length; i++)
        {
            potionStars[i].Show();
        }

        starKattle.Show();
    }

    private void OnPutValidValue()
    {
        AudioManager.Instance.PlaySound("Steam");
        steamParticles.Play();
    }

    private void OnNotCorrect()
    {
        steam.DOColor(Color.white, 0.1f);
        bubbles.DOColor(Color.white, 0.1f);
    }

    private void OnComplete()
    {
        // Turning off every potion collider stops further pouring once the answer is accepted.
        for(int i = 0; i < allPotions.Length; i++)
        {
            allPotions[i].enabled = false;
        }

        for(int i = 0; i < potionStars.Length; i++)
        {
            potionStars[i].Complete();
        }

        controller.CompleteLevel();
    }

    public void OpenKattle()
    {
        AudioManager.Instance.PlaySound("DragWood");

        // The cap's collider is turned off so the kettle can be opened only once.
        kattleCap.GetComponent<Collider2D>().enabled = false;

        starKattle.Complete();

        steamParticles.Play();

        steam.DOFade(1, 0.5f);
        bubbles.DOFade(1, 0.3f);

        kattleCap.DOLocalMove(new Vector3(-1.55f, -1.0f, -0.03f), 0.5f);
        kattleCap.DORotate(new Vector3(0, 0, 73), 0.3f).SetDelay(0.2f);

        for (int i = 0; i < glasses.Length; i++)
        {
            // The glasses target the kettle only after the lid is opened.
            glasses[i].GetComponent<Entity>().obj = transform;
        }
    }

    public Color32 GetColor(Level115PotionType potion)
    {
        switch(potion)
        {
            case Level115PotionType.BLUE:
                return new Color32(0, 0, 255, 255);
            case Level115PotionType.RED:
                return new Color32(255, 0, 0, 255);
            case Level115PotionType.YELLOW:
                return new Color32(255, 255, 0, 255);
            case Level115PotionType.GREEN:
                return new Color32(0, 255, 0, 255);
            case Level115PotionType.PURPLE:
                return new Color32(160, 0, 255, 255);
            case Level115PotionType.ORANGE:
                return new Color32(255, 120, 0, 255);
        }

        // NONE and any unlisted type give fully transparent black, so an emptied mixture is
        // invisible.
        return new Color32(0, 0, 0, 0);
    }
}
