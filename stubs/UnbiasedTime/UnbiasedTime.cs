// Stand-in for the UnbiasedTime asset: the machine's local time.
using System;

public class UnbiasedTime
{
    static UnbiasedTime _instance = new UnbiasedTime();

    public static UnbiasedTime Instance
    {
        get { return _instance; }
    }

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
