// Stand-in for the GameAnalytics service (GameAnalyticsSDK): nothing is sent anywhere; each event is
// recorded, for a host or a test to read.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity { Undefined, Debug, Info, Warning, Error, Critical }

    public static class GameAnalytics
    {
        /// <summary>The events sent, in order, each as its kind and its text.</summary>
        public static readonly List<string> events = new List<string>();

        public static void NewDesignEvent(string eventName) => events.Add("design: " + eventName);

        public static void NewDesignEvent(string eventName, float eventValue) => events.Add("design: " + eventName + " = " + eventValue);

        public static void NewErrorEvent(GAErrorSeverity severity, string message) => events.Add("error " + severity + ": " + message);
    }
}
