/// <summary>
/// Base of the game's windows: shown and hidden with its object; Close hides it and then runs
/// onClose.
/// </summary>
public class UIWindow : UIWidget {

    //событие проигрывается после закрытия окна
    public EngineEvent onClose = new EngineEvent();

    public override void Show() {
        gameObject.SetActive(true);
    }

    public override void Hide() {
        gameObject.SetActive(false);
    }

    public override void Initialize() {
    }

    public override void OnWidgetEnable() {
    }

    /// <summary>
    /// Закрыть окно
    /// </summary>
    public virtual void Close() {
        Hide();
        onClose.Execute();
    }
}
