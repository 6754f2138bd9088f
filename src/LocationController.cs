using DG.Tweening;
using UnityEngine;

/// <summary>
/// Корень уровня: знает номер уровня и завершает его
/// </summary>
public class LocationController : MonoBehaviour {

    //номер уровня
    public int id;

    private bool isComplete;

    /// <summary>
    /// The level registers itself as the current one when its scene loads.
    /// </summary>
    private void Awake() {
        GameManager.Instance.currentLocationController = this;
    }

    public int GetLevelID() {
        return id;
    }

    /// <summary>
    /// Only the first call counts: it records the level as passed once more and shows the
    /// next-level button, which waits inactive below the root.
    /// </summary>
    public void CompleteLevel() {
        if (isComplete)
            return;
        isComplete = true;
        PreferencesManager.Instance.SetPassState(id, PreferencesManager.Instance.GetPassState(id) + 1);
        GetComponentInChildren<ButtonNextLevel>(true).gameObject.SetActive(true);
    }

    /// <summary>
    /// Пропустить уровень: загружается следующий
    /// </summary>
    public void SkipLevel() {
        GameManager.Instance.LoadLevel(id + 1);
    }

    /// <summary>
    /// Трясет уровень
    /// </summary>
    /// <param name="duration">длительность</param>
    /// <param name="strength">сила</param>
    public void Shake(float duration, float strength) {
        transform.DOShakePosition(duration, strength);
    }
}
