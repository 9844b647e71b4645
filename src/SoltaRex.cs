using UnityEngine;

/// <summary>
/// Small shared calls: random numbers and analytics events.
/// </summary>
public static class SoltaRex
{
    /// <summary>
    /// A random int from 0 to max - 1.
    /// </summary>
    public static int RandomInt(int max)
    {
        return Random.Range(0, max);
    }

    public static void UmengEvent(string eventId, string[] values)
    {
        Platform.Analytics.Event(eventId, values);
    }
}
