// Stand-in for the Milenor SDK's missing managed part: Payment.PaymentProvider, which gives a
// readable message for a payment error code (the MilenorPayment.ErrorStatus values).
namespace Payment
{
    public class PaymentProvider
    {
        public string GetConnectionManagerErrorMessage(int error)
        {
            switch (error)
            {
                case 0: return "No error.";
                case -1: return "The payment provider could not be initialized.";
                case -2: return "Payments are not supported.";
                case -3: return "The purchase limit is exceeded.";
                case -4: return "Payments are not initialized.";
                case -5: return "The catalog could not be fetched.";
                case -6: return "The catalog could not be parsed.";
                case -7: return "The wallet could not be fetched.";
                case -8: return "The wallet could not be parsed.";
                case -9: return "The wallet could not be moved.";
                case -10: return "Payments are disabled.";
                case -11: return "The product was not found.";
                case -12: return "The purchase failed.";
                case -13: return "The voucher was not found.";
                case -14: return "The voucher could not be consumed.";
                case -15: return "The purchases could not be restored.";
                case -16: return "Invalid callback.";
                case -17: return "Another operation is running.";
                case -18: return "The wallet is not available.";
                case -19: return "The method is not available.";
                case -20: return "A required parameter is null.";
                case -21: return "The operation was canceled.";
                case -22: return "The operation failed.";
                case -30: return "The code could not be redeemed.";
                case -31: return "The code was not found.";
                case -32: return "The code has expired.";
                case -33: return "The code has been redeemed too many times.";
                case -34: return "The code has been used by too many accounts.";
                case -35: return "The code is not valid yet.";
                case -36: return "Too many codes were tried; try again later.";
                case -37: return "The product of the code was not found.";
                case -40: return "The reward could not be granted.";
                case -41: return "The product of the reward was not found.";
                case -42: return "Too many rewards were requested; try again later.";
                case -43: return "The reward rule was not found.";
                case -101: return "Unspecified payment error.";
                default: return "Payment error " + error + ".";
            }
        }
    }
}
