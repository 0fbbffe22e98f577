// Stand-in for the Tapjoy SDK's offerwall: showing it prints one line.
using System;

public static class Tapjoy
{
    public static void ShowOfferwall()
    {
        Console.WriteLine("show offerwall");
    }
}
