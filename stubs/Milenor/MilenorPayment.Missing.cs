// Stand-in for the Milenor SDK's missing managed part: the members of the partial class
// MilenorPayment that src/MilenorPayment.cs and its callers (ScreenShop) use but that are not
// in src: IsSupported, the Add*Handler* subscriptions to the existing Process* events (and the
// removal of the two that wrap their handler), the saved purchases, and the billing, wallet,
// purchase and consume requests.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

public partial class MilenorPayment
{
#if !UNITY_EDITOR && UNITY_IOS

    public static bool IsSupported()
    {
        return _milenor_payment_is_supported();
    }

    /// <summary>
    /// The paid purchases that still wait to be consumed: the SDK's vouchers, each named by
    /// its purchase's transaction id.
    /// </summary>
    public static List<Purchase> GetSavedPurchases()
    {
        var purchases = new List<Purchase>();
        var vouchers = new StringBuilder(4096);
        _milenor_payment_get_vouchers(vouchers, vouchers.Capacity);
        foreach (JToken voucher in JArray.Parse(vouchers.ToString()))
        {
            var purchase = new Purchase();
            purchase.transactionID = (string)voucher["voucherId"];
            purchase.productID = (string)voucher["productId"];
            purchases.Add(purchase);
        }
        return purchases;
    }

    // Initialization

    public static void AddBillingInitializeHandlerOnComplete(Action<string> handler)
    {
        ProcessInitializeSuccess += handler;
    }

    public static void AddBillingInitializeHandlerOnProgress(Action<Purchase> handler)
    {
        ProcessInitializeProgress += handler;
    }

    public static void AddBillingInitializeHandlerOnError(Action<ErrorStatus, string> handler)
    {
        ProcessInitializeError += handler;
    }

    // Purchase

    public static void AddBillingPurchaseHandlerOnProgress(Action<Purchase> handler)
    {
        ProcessPurchaseProgress += handler;
    }

    /// <summary>
    /// The handler gets the purchase that failed; the error status is dropped.
    /// </summary>
    public static void AddBillingPurchaseHandlerOnError(Action<Purchase> handler)
    {
        Action<ErrorStatus, Purchase> wrapper = (status, purchase) => handler(purchase);
        _wrappers[handler] = wrapper;
        ProcessPurchaseError += wrapper;
    }

    public static void RemoveBillingPurchaseHandlerOnError(Action<Purchase> handler)
    {
        ProcessPurchaseError -= Unwrap(handler) as Action<ErrorStatus, Purchase>;
    }

    // Consume (ScreenShop's restore flow: it consumes the saved purchases)

    /// <summary>
    /// The handler gets "SUCCESS" once a voucher is consumed (its money is then in the wallet).
    /// </summary>
    public static void AddBillingConsumeHandlerOnComplete(Action<string> handler)
    {
        Action<string> wrapper = voucherId => handler("SUCCESS");
        _wrappers[handler] = wrapper;
        ProcessConsumeVoucherSuccess += wrapper;
    }

    public static void RemoveBillingConsumeHandlerOnComplete(Action<string> handler)
    {
        ProcessConsumeVoucherSuccess -= Unwrap(handler) as Action<string>;
    }

    // The wrappers that the two handlers above were added as, by handler, for their removal.
    private static readonly Dictionary<Delegate, Delegate> _wrappers = new Dictionary<Delegate, Delegate>();

    private static Delegate Unwrap(Delegate handler)
    {
        Delegate wrapper;
        _wrappers.TryGetValue(handler, out wrapper);
        return wrapper;
    }

    /// <summary>
    /// Consuming has no progress event; the progress of restoring purchases is the one reported.
    /// </summary>
    public static void AddBillingConsumeHandlerOnProgress(Action<Purchase> handler)
    {
        ProcessRestoreProgress += handler;
    }

    // Wallet

    public static void AddWalletHandlerOnComplete(Action<string> handler)
    {
        ProcessFetchWalletSuccess += handler;
    }

    public static void AddWalletHandlerOnError(Action<ErrorStatus, string> handler)
    {
        ProcessFetchWalletError += handler;
    }

    // Requests: results arrive through the Process* events.

    /// <summary>
    /// Initializes billing with the default provider.
    /// </summary>
    public static void BillingRequest()
    {
        if (!_milenor_payment_initialize(OnInitSuccessfulMsg, OnInitErrorMsg, OnInitProgressMsg, null, null))
        {
            Debug.Log("MilenorPayment: initialize NOT started");
        }
    }

    public static void FetchWalletRequest()
    {
        if (!_milenor_payment_fetch(OnFetchSuccessMsg, OnFetchErrorMsg))
        {
            Debug.Log("MilenorPayment: wallet fetch NOT started");
        }
    }

    /// <summary>
    /// Buys the product; the answer comes through ProcessPurchaseSuccess or ProcessPurchaseError.
    /// </summary>
    public static void PurchaseRequest(string productId)
    {
        if (!_milenor_payment_purchase_product(productId, OnPurchaseSuccessMsg, OnPurchaseErrorMsg, OnPurchaseProgressMsg))
        {
            Debug.Log("MilenorPayment: purchase NOT started");
        }
    }

    /// <summary>
    /// Consumes the voucher of the purchase, named by its transaction id.
    /// </summary>
    public static void ConsumeRequest(Purchase purchase)
    {
        if (!_milenor_payment_consume_voucher(purchase.transactionID, onConsumeSuccessMsg, onConsumeErrorMsg))
        {
            Debug.Log("MilenorPayment: consume NOT started");
        }
    }

#endif
}
