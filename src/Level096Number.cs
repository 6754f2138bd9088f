/*
 * Fades this number and its dots in while the big monocle, once in use, sits within 0.5 units of
 * it, and fades them out when it moves farther away.
 */
using DG.Tweening;
using UnityEngine;

public class Level096Number : MonoBehaviour {

    public Level096Monocle bigMonocle;
    public TutorialStar star;

    public SpriteRenderer[] dots;

    SpriteRenderer rend;
    bool isShowing;

    void OnEnable () {
        rend = GetComponent<SpriteRenderer> ();
    }

    void Update () {
        if (bigMonocle.IsUse) {
            // isShowing stops the same fade from restarting every frame; a distance of exactly 0.5
            // matches neither branch and changes nothing.
            if (Vector2.Distance (transform.position, bigMonocle.transform.position) < 0.5f && !isShowing) {
                isShowing = true;
                Numbers (true);
            } else if (Vector2.Distance (transform.position, bigMonocle.transform.position) > 0.5f && isShowing) {
                isShowing = false;
                Numbers (false);
            }
        }
    }

    public void Numbers (bool isShow) {

        for (int i = 0; i < dots.Length; i++) {
            // Killing the running fade first lets a quick pass in and out reverse smoothly instead
            // of two fades running together.
            dots[i].DOKill ();
            if (isShow) {
                dots[i].DOFade (1, 0.5f);
            } else {
                dots[i].DOFade (0, 0.5f);
            }
        }

        rend.DOKill ();
        if (isShow) {
            rend.DOFade (1, 0.3f);
        } else {
            rend.DOFade (0, 0.3f).OnComplete (() => {
                isShowing = false;
            });
        }
    }

}
