// Stand-in for the phone's in-app billing: nothing is ever paid; only a test's own call sets a purchase.
using System.Collections.Generic;

namespace Platform
{
    public static class Billing
    {
        static readonly HashSet<string> sPaid = new HashSet<string>();

        static Billing()
        {
            UnityEngine.PlayerLoop.Resetting += () => sPaid.Clear();
        }

        public static bool IsPurchased(string productId)
        {
            return productId != null && sPaid.Contains(productId);
        }

        /// <summary>Asks the store to sell a product; the stand-in never takes a payment.</summary>
        public static bool Purchase(string productId)
        {
            UnityEngine.Debug.Log("[Billing] purchase " + productId + ": not paid");
            return false;
        }

        /// <summary>The products the store has on record for this user.</summary>
        public static List<string> Restore()
        {
            UnityEngine.Debug.Log("[Billing] restore: " + sPaid.Count + " purchase(s) on record");
            return new List<string>(sPaid);
        }

        /// <summary>A purchase set by the app itself is not a payment: the store keeps its own record.</summary>
        public static void SetPurchased(string productId, bool purchased)
        {
            UnityEngine.Debug.Log("[Billing] asked to mark " + productId + " as " + (purchased ? "purchased" : "not purchased") + ": the store's record stands");
        }

        public static string GetPrice(string productId)
        {
            UnityEngine.Debug.Log("[Billing] price of " + productId + ": no store connection");
            return string.Empty;
        }

        /// <summary>Test only: records (or clears) a purchase as if the store had been paid.</summary>
        public static void SetPurchasedForTest(string productId, bool purchased)
        {
            if (purchased)
                sPaid.Add(productId);
            else
                sPaid.Remove(productId);
        }
    }
}
