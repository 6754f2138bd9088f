using UnityEngine;
using GameAnalyticsSDK;

public class ErrorsManager : MonoBehaviour {

    /// <summary>
    /// The log handler is added on enable and removed on disable, so a disabled manager sends no
    /// events and the handler is never added twice.
    /// </summary>
    void OnEnable() {
        Application.logMessageReceived += HandleLog;
    }

    void OnDisable() {
        Application.logMessageReceived -= HandleLog;
    }

    void HandleLog(string logString, string stackTrace, LogType type) {
        // Plain log lines are no errors; a warning is sent as a warning, the rest as critical.
        if (type == LogType.Log)
            return;
        try {
            GAErrorSeverity severity = type == LogType.Warning ? GAErrorSeverity.Warning : GAErrorSeverity.Critical;
            GameAnalytics.NewErrorEvent(severity, string.Format("Type: {0}\nMessage: {1}\nStacktrace: {2}", type.ToString(), logString, stackTrace));
        } catch (System.Exception) {
            UnityEngine.Debug.Log("Critical error!");
        }
    }
}
