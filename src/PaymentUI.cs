/*
 * A TutorialView for payments whose state is all static, so every instance shares the catalog,
 * provider name, initialized flag and last event text. Its static handlers are grouped for
 * initialization, restoring purchases, fetching the wallet, purchasing and consuming vouchers.
 * Each group has success and error forms, and initialization, restoring and purchasing also have a
 * progress form that receives a MilenorPayment.Purchase.
 */
using UnityEngine;
using System.Collections.Generic;

//
//
// class PaymentUI
//
//

public class PaymentUI : TutorialView
{
    /// <summary>
    /// Starts as null rather than an empty list, so readers must handle null.
    /// </summary>
    protected static List<MilenorPayment.Product> _catalog = null;
    public GUIStyle myGUIStyle;
    private static string otherProvider;
    private static bool paymentsInitialized;
    private static string _lastEvent;
    /// <summary>
    /// Declared without initializers, so this and BUNDLE_ID are null until assigned.
    /// </summary>
    private static string PAYMENT;
    private static string BUNDLE_ID;

    public override void DrawGUI()
    {
    }

    void Awake()
    {
    }

    public override void Show()
    {
    }

    public override void OnHide()
    {
    }

    // success handlers
    public static void onInitializeSuccess(string provider)
    {
    }
    public static void onInitializeProgress(MilenorPayment.Purchase info)
    {
    }
    public static void onInitializeError(MilenorPayment.ErrorStatus status, string error)
    {
    }
    
	public static void OnRestoreSuccess(string info)
	{
	}

	public static void OnRestoreError(MilenorPayment.ErrorStatus status, string error)
	{
	}

	public static void OnRestoreProgress(MilenorPayment.Purchase info)
	{
	}

    public static void onFetchWalletSuccess(string status)
    {
    }
    
    //--- fail handler
    public static void onFetchWalletError(MilenorPayment.ErrorStatus status, string error)
    {
    }
    
    public static void OnPurchaseSuccess(MilenorPayment.Purchase info)
    {
    }

    /// <summary>
    /// Unlike the other error handlers, it receives the Purchase as well as the status, instead of
    /// a message string.
    /// </summary>
    public static void OnPurchaseError(MilenorPayment.ErrorStatus error, MilenorPayment.Purchase info)
    {
    }

    public static void OnPurchaseProgress(MilenorPayment.Purchase info)
    {
    }

    /// <summary>
    /// Protected, unlike the other handlers, so only this class and its subclasses can reach it.
    /// </summary>
    protected static void OnVoucherConsumeSuccess(string status)
    {
    }

    protected static void OnVoucherConsumeError(MilenorPayment.ErrorStatus status, string error)
    {
    }
}
