/*
 * Knife kept across uses, cutting up to three targets in any order. Each target slot is cleared
 * after its cut so it cannot be cut twice, and after the third cut the knife destroys itself.
 */
using System;
using UnityEngine;
using DG.Tweening;


public class Level063Knife : MonoBehaviour
{
    public Transform[] parts;
    public SpriteRenderer[] partsRend;
    public SpriteRenderer tentPatch, dreamcatcher, seatPatch;

    private Entity knifeEntity;
    private int usedCount;

    private void Start()
    {
        knifeEntity = GetComponent<Entity>();
        // Keeps the knife after each use; Destroy is called manually once usedCount passes 2.
        knifeEntity.IsDestroy = false;
        knifeEntity.onUse.AddAction(OnUseKnife);
    }

    private void OnUseKnife()
    {
        // The object the knife was used on; a null result leaves the state unchanged.
        Transform used = knifeEntity.GetUsedObject();
        if (used != null)
        {
            // Each slot is null-checked before comparing, because a cut slot is set to null.
            if (parts[0] != null && used.Equals(parts[0].transform))
            {
                parts[0] = null;
                usedCount += 1;
                AudioManager.Instance.PlaySound("CottonRip");
                seatPatch.DOFade(1f, 0.4f);
                // Cutting the first target shows the seat patch and reveals part 0, which becomes
                // clickable after its fade.
                partsRend[0].DOFade(1f, 0.4f).OnComplete(() =>
                {
                    partsRend[0].GetComponent<Collider2D>().enabled = true;
                });
            }
            else if (parts[1] != null && used.Equals(parts[1].transform))
            {
                parts[1] = null;
                usedCount += 1;
                AudioManager.Instance.PlaySound("CottonRip");
                // Cutting the second target fades the tent patch out and reveals part 1.
                tentPatch.DOFade(0f, 0.4f);
                partsRend[1].DOFade(1f, 0.4f).OnComplete(() =>
                {
                    partsRend[1].GetComponent<Collider2D>().enabled = true;
                });
            }
            else if (parts[2] != null && used.Equals(parts[2].transform))
            {
                parts[2] = null;
                usedCount += 1;
                AudioManager.Instance.PlaySound("AxeHit");
                // Cutting the third target drops and fades the dreamcatcher; part 2's collider
                // turns on only after that fade.
                dreamcatcher.transform.DOLocalMoveY(0f, 0.5f);
                dreamcatcher.DOFade(0f, 0.4f).OnComplete(() =>
                {
                    partsRend[2].GetComponent<Collider2D>().enabled = true;
                });
            }

            // The count rises only on a successful cut, so after three distinct cuts, usedCount 3,
            // the knife is removed.
            if (usedCount > 2)
                knifeEntity.Destroy();

        }
    }
}
