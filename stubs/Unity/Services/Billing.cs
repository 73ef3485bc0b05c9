// Stand-in for Stan's Assets billing example (GameBillingManagerExample): a billing service, not rebuilt; no purchase is ever paid.
using UnityEngine;

public static class GameBillingManagerExample
{
    public static bool isInited { get; private set; }

    public static void init()
    {
        isInited = true;
    }

    public static void purchase(string SKU)
    {
        Debug.Log("Billing stand-in: purchase of " + SKU + " was not paid.");
    }
}
