using UnityEngine;
using GameAnalyticsSDK;
using System.Diagnostics;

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
        try {
            StackTrace st = new StackTrace();
            GameAnalytics.NewErrorEvent(GAErrorSeverity.Critical, string.Format("Type: {0}\nStacktrace: {1}", type.ToString(), st.ToString()));
        } catch (System.Exception) {
            UnityEngine.Debug.Log("Critical error!");
        }
    }
}
