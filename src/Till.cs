using UnityEngine;

/// <summary>
/// Отвечает за наклон телефона: наклон вбок завершает его
/// </summary>
public class Till : MonoBehaviour {

    //событие вызывается, когда телефон наклонили
    public EngineEvent onTillComplete;

    //можно ли сейчас наклонить телефон
    public bool active;

    //наклон вбок (в g по оси x), с которого он считается
    public float tiltThreshold = 0.5f;

    /// <summary>
    /// The event is created in Awake, so it exists before any subclass's Start.
    /// </summary>
    void Awake() {
        onTillComplete = new EngineEvent();
    }

    /// <summary>
    /// Tilting is on from the start; a subclass that waits for another step turns it off after
    /// calling this.
    /// </summary>
    public virtual void Start() {
        active = true;
    }

    /// <summary>
    /// A tilt to either side completes it once; it is then inactive.
    /// </summary>
    void Update() {
        if (active && Mathf.Abs(Input.acceleration.x) >= tiltThreshold) {
            active = false;
            onTillComplete.Execute();
        }
    }
}
