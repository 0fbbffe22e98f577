// Stand-in for the device's local notifications: scheduling prints one line.
using System;

public static class LocalNotification
{
    public static void Schedule(string message, float seconds)
    {
        Console.WriteLine("notification in " + seconds + " s: " + message);
    }
}
