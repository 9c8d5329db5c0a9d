using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

public partial class MilenorPayment : MonoBehaviour
{
#if !UNITY_EDITOR && UNITY_IOS

    private static readonly int g_bufLength              = 0;

    public enum PaymentCapabilities
    {
        CAPABILITY_FLAG_RESTORE =               (1 << 0),
        CAPABILITY_FLAG_RESTORE_INTERACTIVE =   (1 << 1),
        CAPABILITY_FLAG_LOCAL_CATALOG =         (1 << 2),
        CAPABILITY_FLAG_WALLET =                (1 << 3),
    }

    public enum ErrorStatus
    {
        // Error codes related to payment system
        SUCCESS                                  = 0,
        ERROR_PROVIDER_INITIALIZATION            = -1,
        ERROR_PAYMENTS_NOT_SUPPORTED             = -2,
        ERROR_PURCHASE_LIMIT_EXCEEDED            = -3,
        ERROR_NOT_INITIALIZED                    = -4,
        ERROR_CATALOG_FETCH                      = -5,
        ERROR_CATALOG_PARSE                      = -6,
        ERROR_WALLET_FETCH                       = -7,
        ERROR_WALLET_PARSE                       = -8,
        ERROR_WALLET_MOVE                        = -9,
        ERROR_PAYMENTS_DISABLED                  = -10,
        ERROR_PRODUCT_NOT_FOUND                  = -11,
        ERROR_PURCHASE_FAILED                    = -12,
        ERROR_VOUCHER_NOT_FOUND                  = -13,
        ERROR_VOUCHER_CONSUME                    = -14,
        ERROR_RESTORE_PURCHASES                  = -15,
        ERROR_INVALID_CALLBACK                   = -16,
        ERROR_OPERATION_RUNNING                  = -17,
        ERROR_WALLET_NOT_AVAILABLE               = -18,
        ERROR_METHOD_NOT_AVAILABLE               = -19,
        ERROR_NULL_PARAMETER                     = -20,
        ERROR_OPERATION_CANCELED                 = -21,
        ERROR_OPERATION_FAILED                   = -22,

        // Error codes related to vouchers
        ERROR_CODE_UNSPECIFIED                   = -30,
        ERROR_CODE_NOT_FOUND                     = -31,
        ERROR_CODE_EXPIRED                       = -32,
        ERROR_CODE_MAX_REDEEMS_EXCEEDED          = -33,
        ERROR_CODE_MAX_ACCOUNTS_EXCEEDED         = -34,
        ERROR_CODE_NOT_YET_VALID                 = -35,
        ERROR_CODE_RATE_LIMIT_EXCEEDED           = -36,
        ERROR_CODE_PRODUCT_NOT_FOUND             = -37,

        // Error codes related to reward service
        ERROR_REWARD_UNSPECIFIED                 = -40,
        ERROR_REWARD_PRODUCT_NOT_FOUND           = -41,
        ERROR_REWARD_RATE_LIMIT_EXCEEDED         = -42,
        ERROR_REWARD_RULE_NOT_FOUND              = -43,

        // Connection manager / unspecified
        ERROR_UNSPECIFIED                        = -101,
    };

    public enum SourceType
    {
        SOURCE_PURCHASE         = 0,
        SOURCE_REWARD           = 1,
        SOURCE_DONATION         = 2,
        SOURCE_CODES            = 3,
        SOURCE_OTHER            = 4,
    };

    public enum PurchaseStatus
    {
        PURCHASE_SUCCEEDED      = 0,
        PURCHASE_FAILED         = 1,
        PURCHASE_CANCELED       = 2,
        PURCHASE_PENDING        = 3,
        PURCHASE_REFUNDED       = 4,
        PURCHASE_RESTORED       = 5,
        PURCHASE_WAITING        = 6,
    };

    /// @brief Data structure representing a product to sell or from catalog.
    public struct Product
    {
        public string productId;
        public string providerId;
        public string type;
        public string token;
        public string name;
        public string price;
        public string referencePrice;
        public string description;
        public Dictionary<string, string> providerData;
        public Dictionary<string, string> clientData;
    };

    /// @brief Describes the Voucher data which associates the consumable or non-consumable items
    /// with the corresponding account.
    public struct Voucher
    {
        public string                       voucherId;
        public string                       productId;
        public bool                         isConsumable;
        public SourceType                   sourceType;
        public string                       sourceId;
        public Dictionary<string, string>   clientData;
    };

    /// @brief Purchase related data provided by callback to the user code.
    public struct Purchase
    {
        public PurchaseStatus status;
        public string transactionID;
        public string productID;
        public string receiptID;
        public string statusString;
    };

    /// @brief SDK callbacks
    public delegate void PaymentCompleteHandler(bool result);

    public delegate void PaymentSuccessHandler(int ptr);
    public delegate void PaymentErrorHandler(int status, int error);
    public delegate void PaymentProgressHandler(int ptr);
    public delegate void PaymentRedeemSuccessHandler(int code, int voucherId);
    public delegate void PaymentVerifySuccessHandler(int ptr, int timeout);

    public static event Action<string>          ProcessInitializeSuccess;
    public static event Action<ErrorStatus, string> ProcessInitializeError;
    public static event Action<Purchase>        ProcessInitializeProgress;
    public static event Action<string>          ProcessRestoreSuccess;
    public static event Action<Purchase>        ProcessRestoreProgress;
    public static event Action<ErrorStatus, string> ProcessRestoreError;
    public static event Action<Purchase>        ProcessPurchaseSuccess;
    public static event Action<ErrorStatus, Purchase> ProcessPurchaseError;
    public static event Action<Purchase>        ProcessPurchaseProgress;
    public static event Action<string>          ProcessFetchWalletSuccess;
    public static event Action<ErrorStatus, string> ProcessFetchWalletError;
    public static event Action<string>          ProcessMoveWalletSuccess;
    public static event Action<ErrorStatus, string> ProcessMoveWalletError;
    public static event Action<string>          ProcessConsumeVoucherSuccess;
    public static event Action<ErrorStatus, string> ProcessConsumeVoucherError;
    public static event Action<string, string>  ProcessRedeemSuccess;
    public static event Action<ErrorStatus, string> ProcessRedeemError;
    public static event Action<string>          ProcessSendGiftSuccess;
    public static event Action<ErrorStatus, string> ProcessSendGiftError;
    public static event Action<string>          ProcessCodeVerificationSuccess;
    public static event Action<ErrorStatus, string> ProcessCodeVerificationError;
    public static event Action<string, int>     ProcessRewardVerificationSuccess;
    public static event Action<ErrorStatus, string> ProcessRewardVerificationError;

    // dll functions
    [DllImport("__Internal")]
    private static extern bool _milenor_payment_initialize(PaymentSuccessHandler successCallback,
                                                           PaymentErrorHandler errorCallback,
                                                           PaymentProgressHandler progressCallback,
                                                           string bundleId,
                                                           string providerName);

    [DllImport("__Internal")]
    private static extern bool _milenor_payment_initialize_local(PaymentSuccessHandler successCallback,
                                                                 PaymentErrorHandler errorCallback,
                                                                 PaymentProgressHandler progressCallback,
                                                                 string jsonCatalog,
                                                                 string bundleId,
                                                                 string providerName);

    [DllImport("__Internal")]
    private static extern void _milenor_payment_destroy();

    [DllImport("__Internal")]
    private static extern bool _milenor_payment_restore(PaymentSuccessHandler successCallback,
                                                        PaymentErrorHandler errorCallback,
                                                        PaymentProgressHandler progressCallback);

    [DllImport("__Internal")]
    private static extern bool _milenor_payment_fetch(PaymentSuccessHandler successCallback,
                                                    PaymentErrorHandler errorCallback);

    [DllImport("__Internal")]
    private static extern void _milenor_payment_get_current_provider(StringBuilder buf, int bufLength);

    [DllImport("__Internal")]
    private static extern void _milenor_payment_get_providers(StringBuilder buf, int length);

    [DllImport("__Internal")]
    private static extern bool _milenor_payment_is_supported();

    [DllImport("__Internal")]
    private static extern bool _milenor_payment_is_enabled();

    [DllImport("__Internal")]
    private static extern bool _milenor_payment_is_initialized();

    [DllImport("__Internal")]
    private static extern int _milenor_payment_get_capabilities();

    [DllImport("__Internal")]
    private static extern int _milenor_payment_get_products(StringBuilder buf, int bufLength, bool rewards);

    [DllImport("__Internal")]
    private static extern int _milenor_payment_get_vouchers(StringBuilder buf, int bufLength);

    [DllImport("__Internal")]
    private static extern bool _milenor_payment_purchase_product(string productId,
                                                               PaymentSuccessHandler onSuccess,
                                                               PaymentErrorHandler onError,
                                                               PaymentProgressHandler progressCallback);

    [DllImport("__Internal")]
    private static extern bool _milenor_payment_consume_voucher(string voucherId,
                                                                PaymentSuccessHandler successCallback,
                                                                PaymentErrorHandler errorCallback);

    [DllImport("__Internal", EntryPoint = "_milenor_payment_redeem_code")]
    private static extern bool _milenor_payment_redeem_code(string code,
                                                            PaymentRedeemSuccessHandler onSuccess,
                                                            PaymentErrorHandler onError);

    [DllImport("__Internal", EntryPoint = "_milenor_payment_verify_code")]
    private static extern bool _milenor_payment_verify_code(string code,
                                                            PaymentSuccessHandler onSuccess,
                                                            PaymentErrorHandler onError);

    [DllImport("__Internal", EntryPoint = "_milenor_payment_purchase_limit")]
    private static extern float _milenor_payment_purchase_limit();

    [DllImport("__Internal", EntryPoint = "_milenor_payment_send_gift")]
    private static extern bool _milenor_payment_send_gift(string productId,
                                                          string targetAccountId,
                                                          PaymentSuccessHandler successCallback,
                                                          PaymentErrorHandler errorCallback);

    [DllImport("__Internal", EntryPoint = "_milenor_payment_verify_reward")]
    private static extern bool _milenor_payment_verify_reward(string ruleId,
                                                              PaymentVerifySuccessHandler onSuccess,
                                                              PaymentErrorHandler onError);

    private void OnApplicationQuit ()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _milenor_payment_destroy ();
        }
    }

    public static void RestorePurchases ()
    {
        if (!IsSupported())
        {
            Debug.Log("MilenorPayment is not supported");
            return;
        }

        // try to restore...
        if (!_milenor_payment_restore (OnRestoreSuccessfulMsg, OnRestoreErrorMsg, OnRestoreProgressMsg))
        {
            Debug.Log ("MilenorPayment: Restore NOT completed");
        }
    }

    [MonoPInvokeCallback (typeof (PaymentSuccessHandler))]
    public static void OnInitSuccessfulMsg (int ptr)
    {
        new AbstractCatalog().OnSuccessResponse(ptr);

        if (ProcessInitializeSuccess != null)
        {
            ProcessInitializeSuccess.Invoke("Payments are enabled.");
        }

        RestorePurchases ();
    }

    [MonoPInvokeCallback (typeof (PaymentProgressHandler))]
    public static void OnInitProgressMsg (int ptr)
    {
        if (ProcessInitializeProgress != null)
        {
            ProcessInitializeProgress.Invoke(new Purchase());
        }
    }

    [MonoPInvokeCallback (typeof (PaymentErrorHandler))]
    public static void OnInitErrorMsg(int error, int ptr)
    {
        string errorMessage = new AbstractCatalog().OnErrorResponse(ptr);

        if (ProcessInitializeError != null)
        {
            ProcessInitializeError.Invoke((ErrorStatus)error,
                        new Payment.PaymentProvider().GetConnectionManagerErrorMessage(error));
        }
    }

    [MonoPInvokeCallback (typeof (PaymentSuccessHandler))]
    public static void OnRestoreSuccessfulMsg(int ptr)
    {
        string restoredPurchases = new AbstractCatalog().OnSuccessResponse (ptr);

        if (ProcessRestoreSuccess != null)
        {
            ProcessRestoreSuccess.Invoke(restoredPurchases);
        }
    }

    [MonoPInvokeCallback (typeof (PaymentProgressHandler))]
    public static void OnRestoreProgressMsg (int ptr)
    {
        var purchase = new Purchase ();

        if (ProcessRestoreProgress != null)
        {
            ProcessRestoreProgress.Invoke(purchase);
        }
    }

    [MonoPInvokeCallback (typeof (PaymentErrorHandler))]
    public static void OnRestoreErrorMsg(int error, int ptr)
    {
        string errorMessage = new AbstractCatalog().OnErrorResponse(ptr);

        if (ProcessRestoreError != null)
        {
            ProcessRestoreError.Invoke((ErrorStatus)error,
                    new Payment.PaymentProvider().GetConnectionManagerErrorMessage(error));
        }    
    }

    [MonoPInvokeCallback (typeof (PaymentSuccessHandler))]
    public static void OnFetchSuccessMsg(int ptr)
    {
        string retrieved = new AbstractCatalog().OnSuccessResponse(ptr);

        if (ProcessFetchWalletSuccess != null)
        {
            ProcessFetchWalletSuccess.Invoke (retrieved);
        }
    }

    [MonoPInvokeCallback(typeof(PaymentErrorHandler))]
    public static void OnFetchErrorMsg(int error, int ptr)
    {
        string errorMessage = new AbstractCatalog().OnErrorResponse(ptr);

        if (ProcessFetchWalletError != null)
        {
            ProcessFetchWalletError.Invoke((ErrorStatus)error,
                    new Payment.PaymentProvider().GetConnectionManagerErrorMessage(error));
        }
    }

    [MonoPInvokeCallback (typeof (PaymentSuccessHandler))]
    public static void OnPurchaseSuccessMsg (int ptr)
    {
        string resp = new AbstractCatalog().OnSuccessResponse (ptr);

        if (ProcessPurchaseSuccess != null)
        {
            Debug.Log (resp);
            ProcessPurchaseSuccess.Invoke(new Purchase());
        }
    }

    [MonoPInvokeCallback(typeof(PaymentErrorHandler))]
    public static void OnPurchaseErrorMsg(int error, int ptr)
    {
        string errorMessage = new AbstractCatalog().OnErrorResponse(ptr);

        if (ProcessPurchaseError != null)
        {
            Purchase purchase = new Purchase();
            ProcessPurchaseError.Invoke((ErrorStatus)error, purchase);
        }
    }

    [MonoPInvokeCallback(typeof(PaymentProgressHandler))]
    public static void OnPurchaseProgressMsg(int ptr)
    {
        string resp = new AbstractCatalog().OnSuccessResponse(ptr);

        if (ProcessPurchaseProgress != null)
        {
            Purchase purchase = new Purchase();
            ProcessPurchaseProgress.Invoke(purchase);
        }
    }

    [MonoPInvokeCallback(typeof(PaymentSuccessHandler))]
    public static void onConsumeSuccessMsg(int ptr)
    {
        string voucherId = new AbstractCatalog().OnSuccessResponse(ptr);

        if (ProcessConsumeVoucherSuccess != null)
        {
            ProcessConsumeVoucherSuccess.Invoke (voucherId);
        }
    }

    [MonoPInvokeCallback(typeof(PaymentErrorHandler))]
    public static void onConsumeErrorMsg(int error, int ptr)
    {
        string errorMessage = new AbstractCatalog().OnErrorResponse(ptr);

        if (ProcessConsumeVoucherError != null)
        {
            ProcessConsumeVoucherError.Invoke((ErrorStatus)error,
                    new Payment.PaymentProvider().GetConnectionManagerErrorMessage(error));
        }
    }

    [MonoPInvokeCallback(typeof(PaymentSuccessHandler))]
    public static void OnGiftSendSuccessMsg(int ptr)
    {
        string resp = new AbstractCatalog().OnSuccessResponse(ptr);

        if (ProcessSendGiftSuccess != null)
        {
            ProcessSendGiftSuccess.Invoke(resp);
        }
    }

    [MonoPInvokeCallback(typeof(PaymentErrorHandler))]
    public static void OnGiftSendErrorMsg(int error, int ptr)
    {
        string errorMessage = new AbstractCatalog().OnErrorResponse(ptr);

        if (ProcessSendGiftError != null)
        {
            ProcessSendGiftError.Invoke((ErrorStatus)error,
                            new Payment.PaymentProvider().GetConnectionManagerErrorMessage(error));
        }
    }

    [MonoPInvokeCallback(typeof(PaymentSuccessHandler))]
    public static void OnCodeVerifySuccess(int ptr)
    {
        string voucherId = new AbstractCatalog().OnSuccessResponse(ptr);

        if (ProcessCodeVerificationSuccess != null)
        {
            ProcessCodeVerificationSuccess.Invoke(voucherId);
        }
    }

    [MonoPInvokeCallback(typeof(PaymentErrorHandler))]
    public static void OnCodeVerifyError(int error, int ptr)
    {
        string errorMessage = new AbstractCatalog().OnErrorResponse(ptr);

        if (ProcessCodeVerificationError != null)
        {
            ProcessCodeVerificationError.Invoke((ErrorStatus)error,
                    new Payment.PaymentProvider().GetConnectionManagerErrorMessage(error));
        }
    }

    [MonoPInvokeCallback(typeof(PaymentSuccessHandler))]
    public static void OnRedeemSuccess(int code, int voucherId)
    {
        string strCode = new AbstractCatalog().OnSuccessResponse(code);
        string strVoucherId = new AbstractCatalog().OnSuccessResponse(voucherId);

        if (ProcessRedeemSuccess != null)
        {
            ProcessRedeemSuccess.Invoke(strCode, strVoucherId);
        }
    }

    [MonoPInvokeCallback(typeof(PaymentErrorHandler))]
    public static void OnRedeemError(int error, int ptr)
    {
        string errorMessage = new AbstractCatalog().OnErrorResponse(ptr);

        if (ProcessRedeemError != null)
        {
            ProcessRedeemError.Invoke((ErrorStatus)error,
                    new Payment.PaymentProvider().GetConnectionManagerErrorMessage(error));
        }
    }

    [MonoPInvokeCallback(typeof(PaymentVerifySuccessHandler))]
    public static void OnRewardVerifySuccess(int ptr, int timeout)
    {
        string resp = new AbstractCatalog().OnSuccessResponse(ptr);

        if (ProcessRewardVerificationSuccess != null)
        {
            ProcessRewardVerificationSuccess.Invoke(resp, timeout);
        }
    }

    [MonoPInvokeCallback(typeof(PaymentErrorHandler))]
    public static void OnRewardVerifyError(int error, int ptr)
    {
        string errorMessage = new AbstractCatalog().OnErrorResponse(ptr);

        if (ProcessRewardVerificationError != null)
        {
            ProcessRewardVerificationError.Invoke((ErrorStatus)error,
                            new Payment.PaymentProvider().GetConnectionManagerErrorMessage(error));
        }
    }
#endif
}
