/*
 * Stand-in for the analytics client: prints each event and transaction with its values. The
 * namespace UnityEngine.Analytics, which Purchaser imports, holds nothing that the game uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class Analytics
{
    public static void LogEvent(string eventName, Dictionary<string, object> eventData)
    {
        Console.WriteLine("analytics: " + eventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
    }

    public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
    {
        Console.WriteLine("analytics: transaction " + productId + " " + amount + " " + currency);
    }
}

namespace UnityEngine.Analytics
{
}
