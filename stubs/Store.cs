// Stand-in for the app store's in-app purchases (not the store): it answers unpaid. Only a test's
// own call sets paying; then a purchase succeeds and a restore gives back what was bought.
using System.Collections.Generic;
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseFailed(string Id);
    void PurchaseSuccessful(string Id);
}

public class PELDERIXInAppPurchases : MonoBehaviour
{
    [System.Serializable]
    public class SKU
    {
        public string ID;
    }

    public SKU[] SKUS;
    public static PELDERIXInAppPurchases instance;
    public static bool paying;
    static List<string> bought = new List<string>();

    void Awake()
    {
        instance = this;
    }

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Debug.Log("[store: buy " + id + (paying ? ", paid]" : ", unpaid]"));
        if (paying)
        {
            bought.Add(id);
            listener.PurchaseSuccessful(id);
        }
        else
        {
            listener.PurchaseFailed(id);
        }
    }

    public static void restorePurchases(IGSSInAppPurchases listener)
    {
        Debug.Log("[store: restore, " + bought.Count + " bought]");
        foreach (string id in bought.ToArray())
        {
            listener.PurchaseSuccessful(id);
        }
    }
}
