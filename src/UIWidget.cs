/*
 * Base for UI widgets; each enable calls OnWidgetEnable, where subclasses refresh their state.
 */
using UnityEngine;

public abstract class UIWidget : MonoBehaviour {

    private void OnEnable() {
        OnWidgetEnable();
    }

    public abstract void Show();

    public abstract void Hide();

    public abstract void Initialize();
    public abstract void OnWidgetEnable();
}
