/*
 * A panel the pick breaks once; after it fades out, the key's collider is enabled.
 */
using DG.Tweening;
using UnityEngine;

public class Level099SecretPanel : MonoBehaviour {

    public Collider2D key;

    public bool IsBroken { get; set; }

    public void OnPickUse () {
        if (!IsBroken) {
            IsBroken = true;
            AudioManager.Instance.PlaySound ("Blow");
            AudioManager.Instance.PlaySound ("Iron");
            // The key collider is enabled only when the fade finishes, 0.3 seconds after the hit.
            GetComponent<SpriteRenderer> ().DOFade (0, 0.3f).OnComplete (() => {
                key.enabled = true;
            });
        }
    }
}
