// Stand-in for the phone's analytics service: events are written to the log.
namespace Platform
{
    public static class Analytics
    {
        public static void Event(string eventId, string[] values)
        {
            UnityEngine.Debug.Log("[Analytics] " + eventId + (values != null && values.Length > 0 ? " " + string.Join(",", values) : ""));
        }
    }
}
