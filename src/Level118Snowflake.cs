/*
 * Each of the four entity uses fades in and grows one snowflake sprite, then CheckDoor tests every
 * sprite's alpha. snowflakesEntity needs at least four elements, and both arrays share indices.
 */
using UnityEngine;
using DG.Tweening;

public class Level118Snowflake : MonoBehaviour
{
    public Entity[] snowflakesEntity;
    public SpriteRenderer[] snowflakesRend;
    public LocationController controller;

    private void Start()
    {
        snowflakesEntity[0].onUse.AddAction(()=> AddSnowflake(0));
        snowflakesEntity[1].onUse.AddAction(()=> AddSnowflake(1));
        snowflakesEntity[2].onUse.AddAction(()=> AddSnowflake(2));
        snowflakesEntity[3].onUse.AddAction(()=> AddSnowflake(3));
    }

    private void AddSnowflake(int id)
    {
        snowflakesRend[id].DOFade(1, 0.3f);
        snowflakesRend[id].transform.DOScale(1f, 0.3f).SetDelay(0.2f).OnStart(
        delegate ()
        {
            AudioManager.Instance.PlaySound("Spell");
        }).OnComplete(
        delegate ()
        {
            // Runs 0.5 s after the use, after the 0.3 s fade has finished, so this sprite's alpha
            // already reads 1.
            CheckDoor();
        });
    }

    private void CheckDoor()
    {
        // Example: alphas 1, 1, 0.4, 1 stop the loop at index 2; only a full alpha at the last
        // index completes the level.
        for(int i = 0; i < snowflakesRend.Length; i++)
        {
            if(snowflakesRend[i].color.a < 1)
            {
                break;
            }
            else
            {
                if(i == snowflakesRend.Length - 1)
                {
                    CompleteLevel();
                }
            }
        }
    }

    private void CompleteLevel()
    {
        for(int i = 0; i < snowflakesRend.Length; i++)
        {
            snowflakesRend[i].transform.DOScale(1.2f, 0.8f);
            snowflakesRend[i].DOFade(0, 0.7f);
        }

        controller.CompleteLevel();
    }
}
