/*
 * Routes each pick use to the hit rock or the secret panel, then refreshes the chains: chain is
 * held by rocks 0 and 1, chain2 by rocks 2 and 3. Once every rock is broken the key entity gets
 * the locker as its object, and using the key completes the lock stars, shakes this object and
 * completes the level.
 */
using DG.Tweening;
using UnityEngine;

public class Level099RocksController : MonoBehaviour {

    public Entity pickEntity;
    public Entity keyEntity;
    public Level099FlyRock[] rocks;
    public Level099SecretPanel secretPanel;

    public Transform chain;
    public Transform chain2;
    public Transform locker;
    public LocationController controller;

    public TutorialStar starLock;
    public TutorialStar starKey;
    public TutorialStar starPick;

    void Start () {

        pickEntity.onUse.AddAction (() => {
            pickEntity.IsDestroy = false;

            Transform usedObject = pickEntity.GetUsedObject ();

            if (usedObject.GetComponent<Level099FlyRock> () != null) {
                usedObject.GetComponent<Level099FlyRock> ().OnPickUse ();
                CheckRocks ();
            } else {
                usedObject.GetComponent<Level099SecretPanel> ().OnPickUse ();
                CheckRocks ();
            }
        });

        keyEntity.onUse.AddAction (() => {
            starKey.Complete ();
            starLock.Complete ();
            AudioManager.Instance.PlaySound ("Unlock");
            transform.DOShakeScale (0.2f, 0.2f).OnComplete (() => {
                controller.CompleteLevel ();
            });
        });

        starKey.Show ();
        starLock.Show ();
        starPick.Show ();
    }

    public void CheckRocks () {
        // With one rock of a pair broken, the chain swings to hang from the remaining rock, for
        // example rock 0 alone broken rotates chain to 100 degrees. With both broken it fades out;
        // with neither, it stays.
        if (rocks[0].IsBroken && !rocks[1].IsBroken) {
            chain.DORotate (new Vector3 (0, 0, 100), 0.3f);
            chain.DOLocalMove (new Vector3 (0.06f, -1.35f, -0.02f), 0.3f);
            chain.DOScaleY (0.82f, 0.3f);
        } else if (!rocks[0].IsBroken && rocks[1].IsBroken) {
            chain.DORotate (new Vector3 (0, 0, 0), 0.3f);
            chain.DOLocalMove (new Vector3 (-1.85f, -0.2f, -0.02f), 0.3f);
            chain.DOScaleY (0.82f, 0.3f);
        } else if (rocks[0].IsBroken && rocks[1].IsBroken) {
            chain.GetComponent<SpriteRenderer> ().DOFade (0, 0.2f);
        }

        if (rocks[2].IsBroken && !rocks[3].IsBroken) {
            chain2.DORotate (new Vector3 (0, 0, -100), 0.3f);
            chain2.DOLocalMove (new Vector3 (0.06f, -1.35f, -0.02f), 0.3f);
            chain2.DOScaleY (0.82f, 0.3f);
        } else if (!rocks[2].IsBroken && rocks[3].IsBroken) {
            chain2.DORotate (new Vector3 (0, 0, 0), 0.3f);
            chain2.DOLocalMove (new Vector3 (1.85f, -0.2f, -0.02f), 0.3f);
            chain2.DOScaleY (0.82f, 0.3f);
        } else if (rocks[2].IsBroken && rocks[3].IsBroken) {
            chain2.GetComponent<SpriteRenderer> ().DOFade (0, 0.2f);
        }

        // The last index is reached only if no earlier rock is unbroken, so this runs for a fully
        // broken set; an empty array does nothing.
        for (int i = 0; i < rocks.Length; i++) {
            if (!rocks[i].IsBroken) {
                break;
            } else {
                if (i == rocks.Length - 1) {
                    keyEntity.obj = locker;
                    // The pick is destroyed only after both the rocks and the panel are broken.
                    // Since CheckRocks runs after every pick use, breaking them in either order
                    // ends the same way.
                    if (secretPanel.IsBroken) {
                        pickEntity.Destroy ();
                    }
                }
            }
        }
    }
}
