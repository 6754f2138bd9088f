using DG.Tweening;
using UnityEngine;

/// <summary>
/// Звезда подсказки над объектом, с которым игрок может что-то сделать
/// </summary>
public class TutorialStar : MonoBehaviour {

    /// <summary>
    /// The star fades in and pulses until it is completed.
    /// </summary>
    public void Show() {
        gameObject.SetActive(true);
        SpriteRenderer rend = GetComponent<SpriteRenderer>();
        rend.DOKill();
        transform.DOKill();
        rend.DOFade(1f, 0.3f);
        transform.DOScale(1.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// The star fades out and hides.
    /// </summary>
    public void Complete() {
        SpriteRenderer rend = GetComponent<SpriteRenderer>();
        rend.DOKill();
        transform.DOKill();
        transform.localScale = Vector3.one;
        rend.DOFade(0f, 0.3f).OnComplete(() => gameObject.SetActive(false));
    }
}
