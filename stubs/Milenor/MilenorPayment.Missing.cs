// Stand-in for the Milenor SDK's missing managed part: the members of the partial class
// MilenorPayment that src/MilenorPayment.cs and its callers (ScreenShop) use but that are not
// in src: IsSupported, the Add*Handler* subscriptions to the existing Process* events, and
// the billing, wallet and consume requests.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class MilenorPayment
{
#if !UNITY_EDITOR && UNITY_IOS

    public static bool IsSupported()
    {
        return _milenor_payment_is_supported();
    }

    /// <summary>
    /// The purchases kept on the device that still wait to be consumed. The SDK hands no
    /// purchase data to the managed side (its callbacks carry empty Purchase values), so there
    /// are none to give back: a new, empty list.
    /// </summary>
    public static List<Purchase> GetSavedPurchases()
    {
        return new List<Purchase>();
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
        if (handler == null)
        {
            return;
        }
        ProcessPurchaseError += (status, purchase) => handler(purchase);
    }

    // Consume (ScreenShop's restore flow: it consumes the saved purchases)

    public static void AddBillingConsumeHandlerOnComplete(Action<string> handler)
    {
        ProcessConsumeVoucherSuccess += handler;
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
