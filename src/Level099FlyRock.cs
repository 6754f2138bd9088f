/*
 * A rock the pick breaks once. It swaps to the broken sprite, drops and fades out, and is then
 * parked at local position (-4, 0, 0).
 */
using DG.Tweening;
using UnityEngine;

public class Level099FlyRock : MonoBehaviour {

    public Sprite brokenRock;
    public TutorialStar star;

    public bool IsBroken { get; set; }

    SpriteRenderer rend;

    void OnEnable () {
        rend = GetComponent<SpriteRenderer> ();
    }

    void Start () {
        star.Show ();
    }

    public void OnPickUse () {
        // The IsBroken guard makes repeat hits do nothing; Level099RocksController reads IsBroken
        // to set the chains.
        if (!IsBroken) {
            IsBroken = true;
            star.Complete ();
            AudioManager.Instance.PlaySound ("Blow");
            AudioManager.Instance.PlaySound ("Iron");

            rend.sprite = brokenRock;

            // The drop runs 0.7 seconds while the fade starts after 0.2 and lasts 0.5, so both end
            // together before the rock is moved away.
            transform.DOLocalMoveY (-1, 0.7f);
            rend.DOFade (0, 0.5f).SetDelay (0.2f).OnComplete (() => {
                transform.localPosition = new Vector3 (-4, 0, 0);
            });
        }
    }
}
