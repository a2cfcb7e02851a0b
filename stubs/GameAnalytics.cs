// Stand-in for the analytics service's Unity SDK: logs each design event instead of sending it.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) => UnityEngine.Debug.Log("design event " + eventName);
    }
}
