/*
 * Places eight stars into floor holes. The broom unlocks the stars through ActiveStars, each star
 * use fills the nearest empty hole, and the level completes after eight hole fades have finished.
 */
using DG.Tweening;
using UnityEngine;

public class Level122Arrow : MonoBehaviour
{
    public Entity[] stars;

    public SpriteRenderer[] starsOnFloor;

    public LocationController controller;

    private int freeHoleCount = 8;

    private void Start()
    {
        // Each star gets its own closure so OnUseStar knows which star was used. Indexes 0 to 7
        // are hooked, so the array needs at least eight entries.
        stars[0].onUse.AddAction(() => { OnUseStar(stars[0]); });
        stars[1].onUse.AddAction(() => { OnUseStar(stars[1]); });
        stars[2].onUse.AddAction(() => { OnUseStar(stars[2]); });
        stars[3].onUse.AddAction(() => { OnUseStar(stars[3]); });
        stars[4].onUse.AddAction(() => { OnUseStar(stars[4]); });
        stars[5].onUse.AddAction(() => { OnUseStar(stars[5]); });
        stars[6].onUse.AddAction(() => { OnUseStar(stars[6]); });
        stars[7].onUse.AddAction(() => { OnUseStar(stars[7]); });
    }

    private SpriteRenderer GetNearStarOnFloor(Entity star)
    {
        SpriteRenderer nearStarSnow = null;

        // Only holes closer than 2 units qualify, and a hole counts as empty while its alpha is
        // exactly 0. For example, a hole 1.2 away beats one 1.8 away, and a hole 2.5 away is never
        // chosen.
        float distance = 2;

        for (int i = 0; i < starsOnFloor.Length; i++)
        {
            if (starsOnFloor[i].color.a == 0)
            {
                float dist = Vector2.Distance(star.transform.position, starsOnFloor[i].transform.position);
                if (dist < distance)
                {
                    distance = dist;
                    nearStarSnow = starsOnFloor[i];
                }
            }
        }

        return nearStarSnow;
    }

    private void OnUseStar(Entity currentStar)
    {
        var nearStar = GetNearStarOnFloor(currentStar);
        // With no empty hole in range, the use plays no sound and changes nothing.
        if (nearStar != null)
        {
            AudioManager.Instance.PlaySound("AxeHit");
            nearStar.DOFade(1, 0.5f).OnComplete(() =>
            {
                // The count drops when the fade ends, not when the star is used.
                freeHoleCount--;
                if (freeHoleCount == 0)
                {
                    controller.CompleteLevel();
                }
            });
        }
    }

    /// <summary>
    /// Called by the broom once the snow is cleared. Until then, the stars keep the obj and
    /// minDistance set in the scene.
    /// </summary>
    public void ActiveStars()
    {
        AudioManager.Instance.PlaySound("Spell");
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].minDistance = 1;
            stars[i].obj = transform;
        }
    }
}
