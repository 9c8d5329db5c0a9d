/* Stand-in for the Milenor SDK's native library: payments, and the other services of
 * native-contract.md §10-§18 (see milenor.c). Billing answers unpaid. */
#include <limits.h>
#include <stdlib.h>
#include <string.h>
#include "milenor.h"

/* ---- payment (native-contract.md §11) ------------------------------- */

typedef void (*milenor_pay_success_cb)(int ptr);
typedef void (*milenor_pay_error_cb)(int status, int error);
typedef void (*milenor_pay_progress_cb)(int ptr);

enum {
    PAY_ERROR_NOT_INITIALIZED = -4,
    PAY_ERROR_RESTORE_PURCHASES = -15,
    PAY_ERROR_VOUCHER_NOT_FOUND = -13,
    PAY_ERROR_NULL_PARAMETER = -20
};

/* The callbacks' int "pointer" cannot hold a char* of a 64-bit process, so each response
 * string is kept here under a small id, which is what the callback gets; the managed
 * AbstractCatalog reads it back with _milenor_payment_get_response. The last
 * RESPONSE_SLOTS responses stay readable. */
#define RESPONSE_SLOTS 64

static struct {
    int id;
    char *text;
} g_responses[RESPONSE_SLOTS];

static int g_nextResponseId = 1;

static int payment_keep_response(const char *text)
{
    int id = g_nextResponseId;

    g_nextResponseId = g_nextResponseId == INT_MAX ? 1 : g_nextResponseId + 1;
    g_responses[id % RESPONSE_SLOTS].id = id;
    keep_string(&g_responses[id % RESPONSE_SLOTS].text, text != NULL ? text : "");
    return id;
}

/* The response kept under responseId (malloc'd; Mono frees it), or NULL. */
char *_milenor_payment_get_response(int responseId)
{
    if (responseId <= 0 || g_responses[responseId % RESPONSE_SLOTS].id != responseId
        || g_responses[responseId % RESPONSE_SLOTS].text == NULL)
        return NULL;
    return strdup(g_responses[responseId % RESPONSE_SLOTS].text);
}

static struct {
    int initialized;
    char *bundleId;
    char *providerName;
} g_payment;

static void payment_fail(milenor_pay_error_cb error, int status, const char *message)
{
    if (error != NULL)
        error(status, payment_keep_response(message));
}

int _milenor_payment_is_supported(void)
{
    return 1;
}

/* Billing answers unpaid: initializing succeeds with an empty catalogue. */
int _milenor_payment_initialize(milenor_pay_success_cb success, milenor_pay_error_cb error,
                                milenor_pay_progress_cb progress, const char *bundleId,
                                const char *providerName)
{
    (void)error;
    (void)progress;
    keep_string(&g_payment.bundleId, bundleId);
    keep_string(&g_payment.providerName, providerName);
    g_payment.initialized = 1;
    if (success != NULL)
        success(payment_keep_response("[]"));
    return 1;
}

/* There is no store to restore purchases from: restoring fails. */
int _milenor_payment_restore(milenor_pay_success_cb success, milenor_pay_error_cb error,
                             milenor_pay_progress_cb progress)
{
    (void)success;
    (void)progress;
    if (!g_payment.initialized)
        payment_fail(error, PAY_ERROR_NOT_INITIALIZED, "Payments are not initialized.");
    else
        payment_fail(error, PAY_ERROR_RESTORE_PURCHASES, "No store is here to restore purchases from.");
    return 1;
}

/* The wallet is empty. */
int _milenor_payment_fetch(milenor_pay_success_cb success, milenor_pay_error_cb error)
{
    if (!g_payment.initialized) {
        payment_fail(error, PAY_ERROR_NOT_INITIALIZED, "Payments are not initialized.");
        return 1;
    }
    if (success != NULL)
        success(payment_keep_response("{}"));
    return 1;
}

/* No purchase is ever paid, so there is no voucher to consume. */
int _milenor_payment_consume_voucher(const char *voucherId, milenor_pay_success_cb success,
                                     milenor_pay_error_cb error)
{
    (void)success;
    if (!g_payment.initialized)
        payment_fail(error, PAY_ERROR_NOT_INITIALIZED, "Payments are not initialized.");
    else if (voucherId == NULL)
        payment_fail(error, PAY_ERROR_NULL_PARAMETER, "No voucher id was given.");
    else
        payment_fail(error, PAY_ERROR_VOUCHER_NOT_FOUND, "The voucher was not found.");
    return 1;
}
