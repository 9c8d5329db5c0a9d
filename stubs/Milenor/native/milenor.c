/* Stand-in for the Milenor SDK's native library (libmilenor), which is not here.
 * It keeps its state in memory for the life of the process and answers as
 * ../shared/DESIGN.md ("The SDK stand-in") and native-contract.md describe. */
#include <limits.h>
#include <stdlib.h>
#include <string.h>

/* Layouts chosen for the managed structs that native-contract.md leaves open
 * (the .cs files of stubs/Milenor); read by the functions that later issues add:
 *   MilenorLeaderboardQueryParam: { const char *leaderboardId; const char *level;
 *                                   const char *accountIds; int32_t offset; uint32_t limit; }
 *   SharingRequest:               { const char *link; const char *title;
 *                                   const char *message; const char *imageUrl; }
 *   MilenorActorProxy.ActorDescriptor: { int32_t milenorActorInternalHandle; } */

/* ---- helpers ---------------------------------------------------------- */

/* Copies text into a caller's buffer of bufLength bytes (NUL included); writes nothing
 * when there is no room at all. */
static void copy_out(char *buf, int bufLength, const char *text)
{
    size_t n;

    if (buf == NULL || bufLength <= 0)
        return;
    if (text == NULL)
        text = "";
    n = strlen(text);
    if (n > (size_t)(bufLength - 1))
        n = (size_t)(bufLength - 1);
    memcpy(buf, text, n);
    buf[n] = '\0';
}

/* Replaces *slot by a copy of text (NULL stays NULL). */
static void keep_string(char **slot, const char *text)
{
    free(*slot);
    *slot = text != NULL ? strdup(text) : NULL;
}

/* ---- identity (native-contract.md §3) ------------------------------- */

enum { USER_GUEST = 0, USER_REGISTERED = 1, USER_NOT_AVAILABLE = 2 };

static struct {
    int status;              /* MilenorIdentity.UserType */
    char accountId[64];
    char name[128];
    char socialNetwork[32];  /* "" for an account of no social network */
} g_identity = { USER_NOT_AVAILABLE, "", "", "" };

static int identity_signed_in(void)
{
    return g_identity.status != USER_NOT_AVAILABLE;
}

int _milenor_identity_get_status(void)
{
    return g_identity.status;
}

void _milenor_identity_get_user_profile(char *buf, int bufLength)
{
    copy_out(buf, bufLength, identity_signed_in() ? g_identity.name : "");
}

void _milenor_identity_getSharedAccountId(char *buf, int bufLength)
{
    copy_out(buf, bufLength, identity_signed_in() ? g_identity.accountId : "");
}

void _milenor_identity_logged_in_social_network(char *buf, int bufLength)
{
    copy_out(buf, bufLength, identity_signed_in() ? g_identity.socialNetwork : "");
}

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
