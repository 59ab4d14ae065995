// Stand-in for the in-app store. It answers unpaid: a purchase is refused and nothing is restored,
// unless a test sets paid; the start never does.
using System.Collections.Generic;
using UnityEngine;

public class PurchaseHandler : MonoBehaviour
{
    public static event System.Action<string, string> ItemPurchasedSuccessFully;
    public static event System.Action<string, string> ItemRestoredSuccessFully;

    public static bool paid;
    static List<string> purchased = new List<string>();

    public void BuyProductID(string id)
    {
        if (!paid)
        {
            Debug.Log("PurchaseHandler: purchase of " + id + " refused, the store is unpaid");
            return;
        }
        purchased.Add(id);
        ItemPurchasedSuccessFully?.Invoke(id, id);
    }

    public void RestorePurchases()
    {
        if (paid)
            foreach (string id in purchased)
                ItemRestoredSuccessFully?.Invoke(id, id);
    }
}
