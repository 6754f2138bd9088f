/*
 * Holds one potion colour in a glass and mixes a second primary colour into a secondary one.
 * Level115Potion calls AddPotion, and CombinePotions picks the mixed type. OnUsePotion sends the
 * type's first letter to the kettle and empties the glass.
 */
using UnityEngine;
using DG.Tweening;

public class Level115EmptyGlass : MonoBehaviour
{
    public Level115PotionType potionType;
    public SpriteRenderer mixture;
    public Level115Kattle kattle;

    private Entity potionEntity;

    private void Start()
    {
        potionEntity = GetComponent<Entity>();

        potionEntity.IsDestroy = false;
        potionEntity.onUse.AddAction(OnUsePotion);
    }

    private void OnUsePotion()
    {
        // Sends only the first letter of the enum name, so a PURPLE glass sends "P".
        kattle.PutValue(potionType.ToString().Substring(0, 1));
        ResetPotion();
    }

    public void AddPotion(Level115PotionType potion)
    {
        // An empty glass simply takes the poured colour; a filled one is mixed with it.
        if(potionType.Equals(Level115PotionType.NONE))
        {
            AudioManager.Instance.PlaySound("Water");
            potionType = potion;
            mixture.DOColor(kattle.GetColor(potionType), 0.2f); 
        }
        else
        {
            potionType = CombinePotions(potionType, potion);
            mixture.DOColor(kattle.GetColor(potionType), 0.2f);

            // An impossible mix comes back as NONE and empties the glass, for example RED poured
            // onto RED or anything poured onto a secondary colour.
            if (potionType.Equals(Level115PotionType.NONE))
            {
                ResetPotion();
                AudioManager.Instance.PlaySound("Error");
            }
            else
            {
                AudioManager.Instance.PlaySound("Water");
            }
        }
    }

    private Level115PotionType CombinePotions(Level115PotionType potion1, Level115PotionType potion2)
    {
        if(potion1.Equals(Level115PotionType.BLUE) && potion2.Equals(Level115PotionType.RED) 
         || potion1.Equals(Level115PotionType.RED) && potion2.Equals(Level115PotionType.BLUE))
        {
            mixture.DOColor(new Color32(160, 0, 255, 255), 0.2f);
            return Level115PotionType.PURPLE;
        }

        if(potion1.Equals(Level115PotionType.RED) && potion2.Equals(Level115PotionType.YELLOW) 
         || potion1.Equals(Level115PotionType.YELLOW) && potion2.Equals(Level115PotionType.RED))
        {
            mixture.DOColor(new Color32(255, 120, 0, 255), 0.2f);
            return Level115PotionType.ORANGE;
        }

        if(potion1.Equals(Level115PotionType.BLUE) && potion2.Equals(Level115PotionType.YELLOW) 
         || potion1.Equals(Level115PotionType.YELLOW) && potion2.Equals(Level115PotionType.BLUE))
        {
            mixture.DOColor(new Color32(0, 255, 0, 255), 0.2f);
            return Level115PotionType.GREEN;
        }

        // Only the three pairs of distinct primaries mix; every other pair returns NONE.
        return Level115PotionType.NONE;    
    }

    private void ResetPotion()
    {
        potionType = Level115PotionType.NONE;
        mixture.DOColor(kattle.GetColor(Level115PotionType.NONE), 0.2f);
    }
}
