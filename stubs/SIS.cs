// Stand-in for Simple IAP System: coins kept in PlayerPrefs, shop messages, and a store that never
// takes payment: every purchase is refused as not paid.
using UnityEngine;

namespace SIS
{
    public static class DBManager
    {
        public static int GetFunds(string currency) => int.Parse(PlayerPrefs.GetString("SIS." + currency, "0"));

        public static void IncreaseFunds(string currency, int value)
        {
            PlayerPrefs.SetString("SIS." + currency, (GetFunds(currency) + value).ToString());
            Debug.Log(currency + " " + value.ToString("+0;-0") + " = " + GetFunds(currency));
        }
    }

    public static class ShopManager
    {
        public static void ShowMessage(string text) => Debug.Log("Shop: " + text);
    }

    public static class IAPManager
    {
        public static void PurchaseProduct(string productId) => Debug.Log("Store: " + productId + " was not paid");
    }
}
