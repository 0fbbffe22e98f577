// Stand-in for the UnbiasedTime asset: the machine's local time, moved on by the time the app spent paused.
using System;

public class UnbiasedTime
{
    static UnbiasedTime _instance = new UnbiasedTime();

    /// <summary>
    /// Set by the host: the time that passed while the app was paused.
    /// </summary>
    public static TimeSpan paused;

    public static UnbiasedTime Instance
    {
        get { return _instance; }
    }

    public DateTime Now()
    {
        return DateTime.Now + paused;
    }
}
