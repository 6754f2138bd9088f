/*
 * Takes parts dropped onto this draggable monocle in two stages. A part named exactly SmallMonocle
 * fades the monocle itself in. Only after that will any other part fade in the linz renderer,
 * enable the collider and show the remaining stars. Each accepted part is tweened onto this
 * object, then faded and deactivated, and IsUse, which Level096Number polls, turns true at the
 * second stage.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Level096Monocle : FreeDrag {

    public SpriteRenderer linz;
    public TutorialStar starLinz;
    public TutorialStar starMonocle;
    public TutorialStar[] stars;

    public bool IsUse { get; set; }

    SpriteRenderer rend;
    Collider2D collider;
    bool isMonocleActive;

    void OnEnable () {
        rend = GetComponent<SpriteRenderer> ();
        collider = GetComponent<Collider2D> ();
    }

    void Start () {
        starLinz.Show ();
        starMonocle.Show ();
    }

    public void AddedPart (Transform part) {

        if (part.name.Equals ("SmallMonocle")) {

            AudioManager.Instance.PlaySound ("Tap");

            part.DOMove (transform.position, 0.3f)
                .OnComplete (() => {
                    AudioManager.Instance.PlaySound ("Spell");
                    rend.DOFade (1, 0.3f);
                    isMonocleActive = true;
                });

            // The fade starts 0.2 seconds in, so the part is nearly in place before it disappears,
            // and it is deactivated only once invisible.
            part.GetComponent<SpriteRenderer> ().DOFade (0, 0.3f).SetDelay (0.2f).OnComplete (() => {
                part.gameObject.SetActive (false);
            });

            starMonocle.Complete ();

        } else {

            // isMonocleActive is set only when the first move tween finishes, so a second part
            // dropped within those 0.3 seconds still gets the error sound.
            if (isMonocleActive) {

                AudioManager.Instance.PlaySound ("Tap");

                part.DOMove (transform.position, 0.3f)
                    .OnComplete (() => {
                        AudioManager.Instance.PlaySound ("Spell");
                        linz.DOFade (1, 0.3f);
                        collider.enabled = true;
                        for (int i = 0; i < stars.Length; i++) {
                            stars[i].Show ();
                        }
                    });

                part.GetComponent<SpriteRenderer> ().DOFade (0, 0.3f).SetDelay (0.2f).OnComplete (() => {
                    part.gameObject.SetActive (false);
                });

                starLinz.Complete ();
                // IsUse turns true at once, before the linz fade or the collider change have
                // happened.
                IsUse = true;
            } else {
                AudioManager.Instance.PlaySound ("Error");
            }
        }
    }

}
