/*
 * Unlocks a door when the key entity is used. Both tutorial stars show at start and complete on
 * use, the door sprite fades in, and the level completes.
 */
using UnityEngine;
using DG.Tweening;

public class Level042Door : MonoBehaviour
{
    public LocationController controller;
    public Entity keyEntity;
    public TutorialStar starLock;
    public TutorialStar starKey;
    SpriteRenderer rend;

	void Start ()
    {
        rend = GetComponent<SpriteRenderer>();

        keyEntity.onUse.AddAction(OnUse);
        starLock.Show();
        starKey.Show();
	}

    void OnUse()
    {
        starLock.Complete();
        starKey.Complete();
        AudioManager.Instance.PlaySound("Unlock");
        // The fade begins 0.4 s after this call and lasts 0.5 s, while CompleteLevel below is
        // called at once.
        rend.DOFade(1, 0.5f).SetDelay(0.4f);
        controller.CompleteLevel();
    }
}
