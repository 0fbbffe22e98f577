// Stand-in for the Mobvista/Mintegral SDK's MobvistaManager: rewarded videos.
using System;

public static class MobvistaManager
{
    public class MVRewardData
    {
        public bool converted;
    }

    /// <summary>
    /// A field, not an event, so that a test can clear it.
    /// </summary>
    public static Action<MVRewardData> onRewardedVideoClosedEvent;

    /// <summary>
    /// Set false by a test: the next videos are closed before their end.
    /// </summary>
    public static bool watchToEnd = true;

    public static void loadRewardedVideo(string unitId)
    {
        Console.WriteLine("load rewarded video " + unitId);
    }

    public static void showRewardedVideo(string unitId)
    {
        Console.WriteLine("show rewarded video " + unitId);
        MVRewardData data = new MVRewardData();
        data.converted = watchToEnd;
        onRewardedVideoClosedEvent?.Invoke(data);
    }
}
