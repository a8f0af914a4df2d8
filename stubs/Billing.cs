// Stand-in for the app store's in-app billing (a billing service, not rebuilt): a purchase is answered about a second
// later, and the answer is "not paid". Only a test's own call to SetPaidAnswer makes it answer "paid".
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
    /// <summary>The product IDs asked for, in order.</summary>
    public static readonly List<string> Requests = new List<string>();
    static bool paidAnswer;
    static readonly List<KeyValuePair<float, Action<bool>>> pending = new List<KeyValuePair<float, Action<bool>>>();
    static bool hooked;

    /// <summary>Asks the store to sell the product; the answer comes back through the callback.</summary>
    public static void Purchase(string productId, Action<bool> answer)
    {
        if (!hooked) { hooked = true; Host.Ticks.Add(Tick); }
        Requests.Add(productId);
        Debug.Log("Billing: purchase " + productId);
        pending.Add(new KeyValuePair<float, Action<bool>>(1f, answer));
    }

    /// <summary>For tests only: how the store answers the next purchases.</summary>
    public static void SetPaidAnswer(bool paid) { paidAnswer = paid; }

    static void Tick(float dt, float unscaledDt)
    {
        for (int i = 0; i < pending.Count; i++)
        {
            KeyValuePair<float, Action<bool>> p = pending[i];
            if (p.Key - unscaledDt > 0) { pending[i] = new KeyValuePair<float, Action<bool>>(p.Key - unscaledDt, p.Value); continue; }
            pending.RemoveAt(i--);
            p.Value(paidAnswer);
        }
    }
}
