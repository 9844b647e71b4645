// Stand-in for the phone's local notifications: the registration is written to the log.
namespace Platform
{
    public static class Notifications
    {
        public static void Register()
        {
            UnityEngine.Debug.Log("[Notifications] register");
        }
    }
}
