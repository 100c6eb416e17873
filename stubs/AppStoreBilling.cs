// Stand-in for the app store's billing service, which isn't rebuilt here. Asked for product data, it
// answers the products asked for, or that the request failed when none were asked for. Asked to buy,
// it answers cancelled: unpaid. Only a test's own call to PayNextPurchase makes it answer paid.
using System;
using System.Collections.Generic;

public static class AppStoreBilling
{
    // the product and quantity a test has paid for; empty answers cancelled
    private static string s_PaidProduct = string.Empty;
    private static int s_PaidQuantity;

    public static void RequestProductData(string productIdentifiers, Action<List<UnityEngine.Object>> received, Action<string> failed)
    {
        if (productIdentifiers == string.Empty)
        {
            failed("no products asked for");
            return;
        }
        List<UnityEngine.Object> products = new List<UnityEngine.Object>();
        foreach (string productIdentifier in productIdentifiers.Split(','))
        {
            products.Add(new UnityEngine.Object { name = productIdentifier });
        }
        received(products);
    }

    public static void PurchaseProduct(string productIdentifier, Action<string, string, int> successful, Action<string> cancelled)
    {
        bool paid = productIdentifier == s_PaidProduct;
        s_PaidProduct = string.Empty;
        if (paid)
        {
            successful(productIdentifier, "stand-in receipt", s_PaidQuantity);
        }
        else
        {
            cancelled("the stand-in takes no payment");
        }
    }

    /// <summary>
    /// For a test only: the next purchase of the product answers paid, for the quantity.
    /// </summary>
    public static void PayNextPurchase(string productIdentifier, int quantity)
    {
        s_PaidProduct = productIdentifier;
        s_PaidQuantity = quantity;
    }
}
