/*
 * Vibrates the device after a delay, only while the saved vibrate setting is NORMAL; each public
 * overload checks that setting and starts a coroutine that waits, then calls Vibration.Vibrate
 * with no argument, a duration or a pattern.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// отвечает за включение/выключение вибрации мобильного устройства
/// </summary>
public class VibrateManager : MonoBehaviour {

    public static VibrateManager Instance { get; private set; }

    /// <summary>
    /// Only the first instance to wake becomes Instance; later ones leave it unchanged.
    /// </summary>
    private void Awake() {
        if (Instance == null)
            Instance = this;
    }

    /// <summary>
    /// проверяет включена ли вибрация
    /// </summary>
    public bool VibrateEnbled() {
        //если включен режим вибрации
        if (PreferencesManager.Instance.GetVibrateState().Equals(PreferencesManager.VibrateState.NORMAL))
            //возвращаем True
            return true;
        return false;
    }

    /// <summary>
    /// вибрация телефона
    /// </summary>
    /// <param name="waitTime">задержка перед вибрацией</param>
    public void Vibrate(float waitTime) {
        // The setting is read when called, not after the wait, so turning vibration off during the
        // delay does not cancel it.
        if(VibrateEnbled())
            StartCoroutine(IEVibrate(waitTime));
    }

    /// <summary>
    /// The public order is delay then milliseconds; the private overload takes them the other way
    /// round.
    /// </summary>
    public void Vibrate(float waitTime, long milliseconds)
    {
        if (VibrateEnbled())
            StartCoroutine(IEVibrate(milliseconds, waitTime));
    }

    public void Vibrate(float waitTime, long[] pattern, int repeat) {
        if(VibrateEnbled())
            StartCoroutine(IEVibrate(pattern, repeat, waitTime));
    }

    private IEnumerator IEVibrate(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Vibration.Vibrate();
        yield return null;
    }

    private IEnumerator IEVibrate(long milliseconds, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Vibration.Vibrate(milliseconds);
        yield return null;
    }

    private IEnumerator IEVibrate(long[] pattern, int repeat, float waitTime) {
        yield return new WaitForSeconds(waitTime);
        Vibration.Vibrate(pattern, repeat);
        yield return null;
    }
}
