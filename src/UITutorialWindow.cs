using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Окно с уроком.
/// </summary>
public class UITutorialWindow : UIWindow {
    public Image tutorialImage;
    public EngineEvent onShow;
    public GameObject animator;

    /// <summary>
    /// Инстанс этого окна.
    /// </summary>
    public static UITutorialWindow Instance { get; private set; }

    private void OnEnable() {
        if (Instance == null)
            Instance = this;
        
        // The event is made on the first enable only, so handlers added earlier outlive a disable.
        if (onShow == null)
            onShow = new EngineEvent();
    }

    public override void Show() {
        if (onShow != null)
        {
            onShow.Execute();
        }
        base.Show();
    }

    /// <summary>
    /// Cкрыть окно с уроком
    /// </summary>
    public override void Hide() {
        base.Hide();
        // The animator controller is cleared after hiding, so the window starts from an empty
        // animator next time.
        animator.GetComponent<Animator>().runtimeAnimatorController = null;
    }

}
