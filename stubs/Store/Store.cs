// Stand-in for the billing store: a purchase answers unpaid unless a test sets paid.
using System;

public static class Store
{
    /// <summary>
    /// Set only by tests: the next purchases are paid.
    /// </summary>
    public static bool paid;

    /// <summary>
    /// True when the product was paid.
    /// </summary>
    public static bool Buy(string productId)
    {
        Console.WriteLine("buy " + productId + (paid ? " paid" : " unpaid"));
        return paid;
    }
}
