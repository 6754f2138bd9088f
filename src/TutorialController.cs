using DG.Tweening;
using UnityEngine;

/// <summary>
/// Показывает подсказки: куда нажать и что куда перетащить
/// </summary>
public class TutorialController : MonoBehaviour {

    public static TutorialController Instance { get; private set; }

    //рука подсказки
    public Transform hand;

    /// <summary>
    /// Only the first instance to wake becomes Instance.
    /// </summary>
    private void Awake() {
        if (Instance == null)
            Instance = this;
    }

    /// <summary>
    /// The hand shows at the point and presses it again and again.
    /// </summary>
    public void Tap(Vector2 position) {
        Reset();
        hand.gameObject.SetActive(true);
        hand.position = new Vector3(position.x, position.y, hand.position.z);
        hand.DOScale(0.8f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// The hand moves from one point to the other again and again.
    /// </summary>
    public void Drag(Vector2 from, Vector2 to) {
        Reset();
        hand.gameObject.SetActive(true);
        hand.position = new Vector3(from.x, from.y, hand.position.z);
        hand.DOMove(new Vector3(to.x, to.y, hand.position.z), 1f).SetLoops(-1, LoopType.Restart);
    }

    /// <summary>
    /// Убирает подсказку
    /// </summary>
    public void Reset() {
        hand.DOKill();
        hand.localScale = Vector3.one;
        hand.gameObject.SetActive(false);
    }
}
