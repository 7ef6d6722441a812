// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events are printed and recorded in
// RecordedEvents (host side), which UnityHost.Reset() clears.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        static readonly List<string> events = new List<string>();
        public static IReadOnlyList<string> RecordedEvents => events;
        static Analytics() { UnityHost.Resetting += () => events.Clear(); }

        public static AnalyticsResult CustomEvent(string customEventName)
        {
            events.Add(customEventName);
            UnityHost.Print("Analytics event: " + customEventName);
            return AnalyticsResult.Ok;
        }
    }
}
