using UnityEngine;

/// <summary>
/// Отвечает за встряхивание телефона: резкое изменение ускорения завершает его
/// </summary>
public class ShakePhone : MonoBehaviour {

    //событие вызывается, когда телефон встряхнули
    public EngineEvent onShakeComplete;

    //можно ли сейчас встряхнуть телефон
    public bool active;

    //на сколько g должно измениться ускорение между кадрами
    public float shakeThreshold = 2f;

    private Vector3 lastAcceleration;

    /// <summary>
    /// The event is created in Awake, so it exists before any subclass's Start.
    /// </summary>
    void Awake() {
        onShakeComplete = new EngineEvent();
    }

    /// <summary>
    /// Shaking is on from the start; a subclass that waits for another step turns it off after
    /// calling this.
    /// </summary>
    public virtual void Start() {
        active = true;
        lastAcceleration = Input.acceleration;
    }

    public void Activate() {
        active = true;
    }

    /// <summary>
    /// One shake completes it once; it is then inactive.
    /// </summary>
    void Update() {
        Vector3 acceleration = Input.acceleration;
        if (active && (acceleration - lastAcceleration).magnitude >= shakeThreshold) {
            active = false;
            onShakeComplete.Execute();
        }
        lastAcceleration = acceleration;
    }
}
