// Stand-in for the channel ad service "SDK": shows an ad of the given slot.
using System;

public static class SDK
{
    public static void ShowAD(ADType type)
    {
        Console.WriteLine("show ad " + type);
    }
}
