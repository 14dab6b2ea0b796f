// Stands in for the platform's in-app billing service (the store that takes payments for products).
// It answers every purchase as unpaid; only a test's own call to AnswerPaidForTest makes it answer paid.
using System;
using System.Collections.Generic;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace Billing
{
    public enum PurchaseResult
    {
        Paid,
        Unpaid,
    }

    public static class StoreService
    {
        static bool s_AnswerPaid;

        /// <summary>Every product id asked for, in order.</summary>
        public static readonly List<string> Requests = new List<string>();

        static StoreService()
        {
            UnityEngine.EngineHost.Resetting += () => { s_AnswerPaid = false; Requests.Clear(); };
        }

        internal static void AnswerPaidForTest(bool paid)
        {
            s_AnswerPaid = paid;
        }

        /// <summary>Asks the store to sell productId; the answer comes back through onResult.</summary>
        public static void Purchase(string productId, Action<string, PurchaseResult> onResult)
        {
            Requests.Add(productId);
            onResult(productId, s_AnswerPaid ? PurchaseResult.Paid : PurchaseResult.Unpaid);
        }
    }
}
