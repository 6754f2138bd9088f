/*
 * Pours this bottle's colour into the glass it is used on; the used object must carry a
 * Level115EmptyGlass component.
 */
using UnityEngine;

public class Level115Potion : MonoBehaviour
{
    public Level115PotionType potionType;
    private Entity potionEntity;

    private void Start()
    {
        potionEntity = GetComponent<Entity>();

        potionEntity.IsDestroy = false;
        potionEntity.onUse.AddAction(OnUsePotion);
    }

    private void OnUsePotion()
    {
        potionEntity.usedObj.GetComponent<Level115EmptyGlass>().AddPotion(potionType);
    }
}
