// Stand-in for the app store's billing service: no store is reached and nothing is charged. Every
// purchase is answered unpaid, but for one that the host (a test) has itself set as paid.
using System;
using System.Collections.Generic;

public static class Billing
{
    /// <summary>The products asked for, in order.</summary>
    public static readonly List<string> purchases = new List<string>();

    private static readonly HashSet<string> paid = new HashSet<string>();

    /// <summary>The host's side: the next purchase of the product is answered paid.</summary>
    public static void SetPaid(string productId) => paid.Add(productId);

    /// <summary>Asks to buy the product; onResult gets the product and whether it is paid.</summary>
    public static void Purchase(string productId, Action<string, bool> onResult)
    {
        purchases.Add(productId);
        onResult(productId, paid.Remove(productId));
    }
}
