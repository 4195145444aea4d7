// Stand-in for the store's billing service (in-app purchases): serves the catalogue of Resources/Settings/Billing, logs each request and answers unpaid; only a test's own call pays one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
  public static class BillingService
  {
    /// <summary>
    /// The catalogue, one "productId=price" a line.
    /// </summary>
    private const string CATALOGUE = "Settings/Billing";

    private static readonly Dictionary<string, string> sPrices = new Dictionary<string, string>();
    private static readonly HashSet<string> sPaidProducts = new HashSet<string>();
    private static bool sCatalogueRead;

    /// <summary>
    /// The price text of a product; "" when the catalogue has none.
    /// </summary>
    public static string GetPrice(string productId)
    {
      if (!sCatalogueRead)
      {
        sCatalogueRead = true;
        foreach (string line in Resources.Load<TextAsset>(CATALOGUE).text.Split('\n'))
        {
          string[] product = line.Split('=');
          if (product.Length == 2) sPrices[product[0].Trim()] = product[1].Trim();
        }
      }
      string price;
      return sPrices.TryGetValue(productId, out price) ? price : "";
    }

    /// <summary>
    /// Answers at once: unpaid, unless a test has called PayNextPurchase for the product.
    /// </summary>
    public static void RequestPurchase(string productId, Action<bool> onResult)
    {
      bool paid = sPaidProducts.Remove(productId);
      Debug.Log("Billing: purchase of " + productId + (paid ? " paid" : " not paid"));
      onResult(paid);
    }

    /// <summary>
    /// For tests only: the next purchase of the product is paid.
    /// </summary>
    public static void PayNextPurchase(string productId)
    {
      sPaidProducts.Add(productId);
    }
  }
}
