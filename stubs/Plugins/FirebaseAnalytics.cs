// Stand-in for the Firebase analytics service (Firebase.Analytics): nothing is sent anywhere; each
// event is recorded, for a host or a test to read.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>The events logged, in order, as "name: parameter = value".</summary>
        public static readonly List<string> events = new List<string>();

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            events.Add(name + ": " + parameterName + " = " + parameterValue);
    }
}
