/* Stand-in for the Milenor SDK's native library: payments, assets, channel, app tracking,
 * analytics, notifications, social sharing, the age-gender query and remote actors
 * (milenor.c holds the rest). Billing answers unpaid: only a test's own call
 * (_milenor_payment_test_pay_next_purchase) makes a purchase succeed. */
#define _GNU_SOURCE
#include <dirent.h>
#include <limits.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>
#include "milenor.h"

#define HANDLE(p) ((int)(intptr_t)(p))

/* ---- helpers ---------------------------------------------------------- */

void say(const char *service, const char *format, ...)
{
    va_list args;

    printf("[%s] ", service);
    va_start(args, format);
    vprintf(format, args);
    va_end(args);
    putchar('\n');
    fflush(stdout);
}

static void json_string(FILE *out, const char *text)
{
    fputc('"', out);
    for (; text != NULL && *text != '\0'; text++) {
        if (*text == '"' || *text == '\\')
            fprintf(out, "\\%c", *text);
        else if ((unsigned char)*text < 0x20)
            fprintf(out, "\\u%04x", *text);
        else
            fputc(*text, out);
    }
    fputc('"', out);
}

/* The strings of a JSON array of strings, as SkyUtil.arrayToJson writes them (an escaped
 * character is kept as it is written after its backslash). malloc'd, as is each string. */
static char **json_names(const char *json, int *count)
{
    char **names = NULL;
    char *name;
    size_t length;
    FILE *out;

    *count = 0;
    while (json != NULL && (json = strchr(json, '"')) != NULL) {
        out = open_memstream(&name, &length);
        for (json++; *json != '\0' && *json != '"'; json++) {
            if (*json == '\\' && json[1] != '\0')
                json++;
            fputc(*json, out);
        }
        fclose(out);
        names = realloc(names, (*count + 1) * sizeof *names);
        names[(*count)++] = name;
        if (*json == '"')
            json++;
    }
    return names;
}

static void free_names(char **names, int count)
{
    while (count > 0)
        free(names[--count]);
    free(names);
}

/* ["a","b",...] of count names (malloc'd). */
static char *json_array(char **names, int count)
{
    char *text;
    size_t length;
    FILE *out = open_memstream(&text, &length);
    int i;

    fputc('[', out);
    for (i = 0; i < count; i++) {
        if (i > 0)
            fputc(',', out);
        json_string(out, names[i]);
    }
    fputc(']', out);
    fclose(out);
    return text;
}

/* ---- payment ---------------------------------------------------------- */

typedef void (*milenor_pay_success_cb)(int ptr);
typedef void (*milenor_pay_error_cb)(int status, int error);
typedef void (*milenor_pay_progress_cb)(int ptr);
typedef void (*milenor_pay_redeem_ok_cb)(int code, int voucherId);
typedef void (*milenor_pay_verify_ok_cb)(int ptr, int timeout);

enum {
    PAY_ERROR_PURCHASE_LIMIT_EXCEEDED = -3,
    PAY_ERROR_NOT_INITIALIZED = -4,
    PAY_ERROR_PURCHASE_FAILED = -12,
    PAY_ERROR_VOUCHER_NOT_FOUND = -13,
    PAY_ERROR_RESTORE_PURCHASES = -15,
    PAY_ERROR_NULL_PARAMETER = -20,
    PAY_ERROR_CODE_NOT_FOUND = -31,
    PAY_ERROR_REWARD_RULE_NOT_FOUND = -43,
    PAY_CAPABILITY_WALLET = 8
};

/* The callbacks' int "pointer" cannot hold a char* of a 64-bit process, so each response
 * string is kept here under a small id, which is what the callback gets; the managed
 * AbstractCatalog reads it back with _milenor_payment_get_response. The last
 * RESPONSE_SLOTS responses stay readable. */
#define RESPONSE_SLOTS 64
#define MAX_VOUCHERS 16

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

/* A paid purchase leaves a voucher; consuming it puts one unit of money in the wallet. The
 * wallet and the vouchers stand for the backend's, so they outlive _milenor_payment_destroy. */
static struct {
    int initialized;
    char *providerName;
    char *catalog;
    int paidPurchases;
    long long money;
    int nextVoucher;
    int voucherCount;
    struct {
        char id[16];
        char *productId;
    } vouchers[MAX_VOUCHERS];
} g_payment;

static void payment_fail(milenor_pay_error_cb error, int status, const char *message)
{
    if (error != NULL)
        error(status, payment_keep_response(message));
}

static int payment_ready(milenor_pay_error_cb error)
{
    if (!g_payment.initialized)
        payment_fail(error, PAY_ERROR_NOT_INITIALIZED, "Payments are not initialized.");
    return g_payment.initialized;
}

/* The answer of what billing never grants here: status, once payments are initialized. */
static int payment_refuse(milenor_pay_error_cb error, int status, const char *message)
{
    if (payment_ready(error))
        payment_fail(error, status, message);
    return 1;
}

/* For tests only: the next purchase is paid. */
void _milenor_payment_test_pay_next_purchase(void)
{
    g_payment.paidPurchases++;
}

int _milenor_payment_is_supported(void)
{
    return 1;
}

int _milenor_payment_is_enabled(void)
{
    return 1;
}

int _milenor_payment_is_initialized(void)
{
    return g_payment.initialized;
}

int _milenor_payment_get_capabilities(void)
{
    return PAY_CAPABILITY_WALLET;
}

float _milenor_payment_purchase_limit(void)
{
    return 0.0f;
}

/* Initializing succeeds with the catalogue given (none: an empty one). */
int _milenor_payment_initialize_local(milenor_pay_success_cb success, milenor_pay_error_cb error,
                                      milenor_pay_progress_cb progress, const char *jsonCatalog,
                                      const char *bundleId, const char *providerName)
{
    (void)error;
    (void)progress;
    (void)bundleId;
    keep_string(&g_payment.providerName, providerName != NULL ? providerName : "");
    keep_string(&g_payment.catalog, jsonCatalog != NULL ? jsonCatalog : "[]");
    g_payment.initialized = 1;
    if (success != NULL)
        success(payment_keep_response(g_payment.catalog));
    return 1;
}

int _milenor_payment_initialize(milenor_pay_success_cb success, milenor_pay_error_cb error,
                                milenor_pay_progress_cb progress, const char *bundleId,
                                const char *providerName)
{
    return _milenor_payment_initialize_local(success, error, progress, NULL, bundleId, providerName);
}

void _milenor_payment_destroy(void)
{
    say("payment", "destroy");
    g_payment.initialized = 0;
}

void _milenor_payment_get_current_provider(char *buf, int bufLength)
{
    copy_out(buf, bufLength, g_payment.providerName);
}

void _milenor_payment_get_providers(char *buf, int bufLength)
{
    copy_out(buf, bufLength, g_payment.providerName);
}

/* Writes the catalogue; returns the length of its whole text. */
int _milenor_payment_get_products(char *buf, int bufLength, int rewards)
{
    const char *catalog = g_payment.catalog != NULL && !rewards ? g_payment.catalog : "[]";

    copy_out(buf, bufLength, catalog);
    return (int)strlen(catalog);
}

/* Writes the vouchers as [{"voucherId":…,"productId":…,"isConsumable":true},…]; returns the
 * length of the whole text. */
int _milenor_payment_get_vouchers(char *buf, int bufLength)
{
    char *text;
    size_t length;
    FILE *out = open_memstream(&text, &length);
    int i;

    fputc('[', out);
    for (i = 0; i < g_payment.voucherCount; i++) {
        fprintf(out, "%s{\"voucherId\":\"%s\",\"productId\":", i > 0 ? "," : "", g_payment.vouchers[i].id);
        json_string(out, g_payment.vouchers[i].productId);
        fputs(",\"isConsumable\":true}", out);
    }
    fputc(']', out);
    fclose(out);
    copy_out(buf, bufLength, text);
    free(text);
    return (int)length;
}

/* There is no store to restore purchases from: restoring fails. */
int _milenor_payment_restore(milenor_pay_success_cb success, milenor_pay_error_cb error,
                             milenor_pay_progress_cb progress)
{
    (void)success;
    (void)progress;
    return payment_refuse(error, PAY_ERROR_RESTORE_PURCHASES, "No store is here to restore purchases from.");
}

/* {"money":N}: N units, one per voucher consumed. */
int _milenor_payment_fetch(milenor_pay_success_cb success, milenor_pay_error_cb error)
{
    char wallet[48];

    if (payment_ready(error) && success != NULL) {
        snprintf(wallet, sizeof wallet, "{\"money\":%lld}", g_payment.money);
        success(payment_keep_response(wallet));
    }
    return 1;
}

/* Unpaid unless a test's own call paid it: then it succeeds with the purchase and leaves a
 * voucher named by its transaction id. */
int _milenor_payment_purchase_product(const char *productId, milenor_pay_success_cb success,
                                      milenor_pay_error_cb error, milenor_pay_progress_cb progress)
{
    char *text;
    size_t length;
    FILE *out;
    int response;

    (void)progress;
    if (!payment_ready(error))
        return 1;
    if (productId == NULL)
        payment_fail(error, PAY_ERROR_NULL_PARAMETER, "No product id was given.");
    else if (g_payment.paidPurchases == 0)
        payment_fail(error, PAY_ERROR_PURCHASE_FAILED, "Billing answers unpaid: nothing was paid.");
    else if (g_payment.voucherCount == MAX_VOUCHERS)
        payment_fail(error, PAY_ERROR_PURCHASE_LIMIT_EXCEEDED, "Too many purchases wait to be consumed.");
    else {
        g_payment.paidPurchases--;
        snprintf(g_payment.vouchers[g_payment.voucherCount].id, 16, "V%d", ++g_payment.nextVoucher);
        keep_string(&g_payment.vouchers[g_payment.voucherCount].productId, productId);
        out = open_memstream(&text, &length);
        fprintf(out, "{\"status\":0,\"transactionId\":\"%s\",\"productId\":",
                g_payment.vouchers[g_payment.voucherCount++].id);
        json_string(out, productId);
        fputc('}', out);
        fclose(out);
        response = payment_keep_response(text);
        free(text);
        if (success != NULL)
            success(response);
    }
    return 1;
}

/* Consumes a voucher of a paid purchase: one unit of money goes to the wallet. */
int _milenor_payment_consume_voucher(const char *voucherId, milenor_pay_success_cb success,
                                     milenor_pay_error_cb error)
{
    int i;

    if (!payment_ready(error))
        return 1;
    if (voucherId == NULL) {
        payment_fail(error, PAY_ERROR_NULL_PARAMETER, "No voucher id was given.");
        return 1;
    }
    for (i = 0; i < g_payment.voucherCount && strcmp(g_payment.vouchers[i].id, voucherId) != 0; i++)
        ;
    if (i == g_payment.voucherCount) {
        payment_fail(error, PAY_ERROR_VOUCHER_NOT_FOUND, "The voucher was not found.");
        return 1;
    }
    free(g_payment.vouchers[i].productId);
    g_payment.voucherCount--;
    memmove(&g_payment.vouchers[i], &g_payment.vouchers[i + 1], (g_payment.voucherCount - i) * sizeof g_payment.vouchers[0]);
    g_payment.vouchers[g_payment.voucherCount].productId = NULL;
    g_payment.money++;
    if (success != NULL)
        success(payment_keep_response(voucherId));
    return 1;
}

int _milenor_payment_redeem_code(const char *code, milenor_pay_redeem_ok_cb success, milenor_pay_error_cb error)
{
    (void)code;
    (void)success;
    return payment_refuse(error, PAY_ERROR_CODE_NOT_FOUND, "The code was not found.");
}

int _milenor_payment_verify_code(const char *code, milenor_pay_success_cb success, milenor_pay_error_cb error)
{
    (void)code;
    (void)success;
    return payment_refuse(error, PAY_ERROR_CODE_NOT_FOUND, "The code was not found.");
}

int _milenor_payment_send_gift(const char *productId, const char *targetAccountId,
                               milenor_pay_success_cb success, milenor_pay_error_cb error)
{
    (void)productId;
    (void)targetAccountId;
    (void)success;
    return payment_refuse(error, PAY_ERROR_PURCHASE_FAILED, "Billing answers unpaid: a gift cannot be paid.");
}

int _milenor_payment_verify_reward(const char *ruleId, milenor_pay_verify_ok_cb success, milenor_pay_error_cb error)
{
    (void)ruleId;
    (void)success;
    return payment_refuse(error, PAY_ERROR_REWARD_RULE_NOT_FOUND, "The reward rule was not found.");
}

/* ---- assets ----------------------------------------------------------- */

/* The CDN is the folder named by MILENOR_CDN; a load copies its files into AssetsCache/ in
 * the working directory. What the CDN does not hold fails with ASSETS_NOT_FOUND. */
typedef void (*milenor_as_load_ok_cb)(const char *assetsDataJson, int onSuccessPtr, int onErrorPtr, int onProgressPtr);
typedef void (*milenor_as_load_err_cb)(const char *assetsErrorDataJson, int status, int onSuccessPtr, int onErrorPtr, int onProgressPtr);
typedef void (*milenor_as_progress_cb)(const char *progressDataJson, const char *loadingJson,
                                       double totalToDownload, double nowDownloaded, int onProgressPtr);
typedef void (*milenor_as_meta_ok_cb)(const char *metadataJson, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_as_meta_err_cb)(const char *metadataErrorDataJson, int status, int onSuccessPtr, int onErrorPtr);

#define ASSETS_NOT_FOUND 404
#define ASSETS_CACHE "AssetsCache"

static struct {
    milenor_as_load_ok_cb loadOk;
    milenor_as_load_err_cb loadError;
    milenor_as_progress_cb progress;
    milenor_as_meta_ok_cb metadataOk;
    milenor_as_meta_err_cb metadataError;
} g_assets;

static int cdn_file(const char *name, char *path)
{
    const char *cdn = getenv("MILENOR_CDN");

    return cdn != NULL && snprintf(path, PATH_MAX, "%s/%s", cdn, name) < PATH_MAX;
}

static int cache_file(const char *name, char *path)
{
    char cwd[PATH_MAX];

    return getcwd(cwd, sizeof cwd) != NULL && snprintf(path, PATH_MAX, "%s/" ASSETS_CACHE "/%s", cwd, name) < PATH_MAX;
}

/* FNV-1a of the CDN's file and its size; 0 when the CDN holds no such file. */
static int cdn_hash(const char *name, unsigned long long *hash, long *size)
{
    char path[PATH_MAX];
    FILE *in;
    int c, ok;

    if (!cdn_file(name, path) || (in = fopen(path, "rb")) == NULL)
        return 0;
    *hash = 14695981039346656037ULL;
    *size = 0;
    while ((c = getc(in)) != EOF) {
        *hash = (*hash ^ (unsigned char)c) * 1099511628211ULL;
        (*size)++;
    }
    ok = !ferror(in);
    fclose(in);
    return ok;
}

/* Copies the CDN's file into the cache (path: where it is) and adds its size to *bytes. */
static int cdn_copy(const char *name, char *path, double *bytes)
{
    char source[PATH_MAX], data[8192];
    FILE *in, *out;
    size_t n;
    int ok;

    if (!cdn_file(name, source) || !cache_file(name, path) || (in = fopen(source, "rb")) == NULL)
        return 0;
    if ((out = fopen(path, "wb")) == NULL) {
        fclose(in);
        return 0;
    }
    while ((n = fread(data, 1, sizeof data, in)) > 0) {
        fwrite(data, 1, n, out);
        *bytes += (double)n;
    }
    ok = !ferror(in);
    fclose(in);
    return fclose(out) == 0 && ok;
}

void _milenor_assets_setCallbacks(milenor_as_load_ok_cb loadOk, milenor_as_load_err_cb loadError,
                                  milenor_as_progress_cb progress, milenor_as_meta_ok_cb metadataOk,
                                  milenor_as_meta_err_cb metadataError)
{
    g_assets.loadOk = loadOk;
    g_assets.loadError = loadError;
    g_assets.progress = progress;
    g_assets.metadataOk = metadataOk;
    g_assets.metadataError = metadataError;
}

void _milenor_assets_initialize(void)
{
    mkdir(ASSETS_CACHE, 0755);
}

/* Nothing is held open; the callbacks stay, as MilenorAssets registers them once per run. */
void _milenor_assets_destroy(void)
{
    say("assets", "destroy");
}

/* A progress call after each file copied, then the files copied (name → path) or the names
 * the CDN does not hold. */
void _milenor_assets_load(void *onSuccess, void *onError, void *onProgress, const char *filelist)
{
    int count, i, missingCount = 0;
    char **names = json_names(filelist, &count);
    char **missing = calloc(count + 1, sizeof *missing);
    char path[PATH_MAX], *done, *text, *loading;
    size_t length;
    FILE *out = open_memstream(&done, &length);
    double total = 0, now = 0;
    unsigned long long hash;
    long size;

    for (i = 0; i < count; i++)
        if (cdn_hash(names[i], &hash, &size))
            total += (double)size;
    fputc('{', out);
    for (i = 0; i < count; i++) {
        if (!cdn_copy(names[i], path, &now)) {
            missing[missingCount++] = names[i];
            continue;
        }
        if (i > missingCount)
            fputc(',', out);
        json_string(out, names[i]);
        fputc(':', out);
        json_string(out, path);
        fflush(out);
        if (g_assets.progress != NULL) {
            asprintf(&text, "%s}", done);
            loading = json_array(names + i + 1, count - i - 1);
            g_assets.progress(text, loading, total, now, HANDLE(onProgress));
            free(loading);
            free(text);
        }
    }
    fputc('}', out);
    fclose(out);
    text = missingCount > 0 ? json_array(missing, missingCount) : NULL;
    if (text != NULL && g_assets.loadError != NULL)
        g_assets.loadError(text, ASSETS_NOT_FOUND, HANDLE(onSuccess), HANDLE(onError), HANDLE(onProgress));
    else if (text == NULL && g_assets.loadOk != NULL)
        g_assets.loadOk(done, HANDLE(onSuccess), HANDLE(onError), HANDLE(onProgress));
    free(text);
    free(done);
    free(missing);
    free_names(names, count);
}

/* {"<name>":{"name","hash","cdnUrl","os","distributionChannel","clientVersion","size"},…} of
 * the named files, or the names the CDN does not hold. */
static void assets_metadata(void *onSuccess, void *onError, char **names, int count)
{
    char **missing = calloc(count + 1, sizeof *missing);
    char path[PATH_MAX], url[PATH_MAX + 8], *text;
    size_t length;
    FILE *out = open_memstream(&text, &length);
    unsigned long long hash;
    long size;
    int i, missingCount = 0;

    fputc('{', out);
    for (i = 0; i < count; i++) {
        if (!cdn_hash(names[i], &hash, &size) || !cdn_file(names[i], path)) {
            missing[missingCount++] = names[i];
            continue;
        }
        if (i > missingCount)
            fputc(',', out);
        json_string(out, names[i]);
        fputs(":{\"name\":", out);
        json_string(out, names[i]);
        fprintf(out, ",\"hash\":\"%016llx\",\"cdnUrl\":", hash);
        snprintf(url, sizeof url, "file://%s", path);
        json_string(out, url);
        fprintf(out, ",\"os\":\"ios\",\"distributionChannel\":\"\",\"clientVersion\":\"\",\"size\":\"%ld\"}", size);
    }
    fputc('}', out);
    fclose(out);
    if (missingCount > 0) {
        free(text);
        text = json_array(missing, missingCount);
        if (g_assets.metadataError != NULL)
            g_assets.metadataError(text, ASSETS_NOT_FOUND, HANDLE(onSuccess), HANDLE(onError));
    }
    else if (g_assets.metadataOk != NULL)
        g_assets.metadataOk(text, HANDLE(onSuccess), HANDLE(onError));
    free(text);
    free(missing);
}

void _milenor_assets_loadMetadata(void *onSuccess, void *onError, const char *filelist)
{
    int count;
    char **names = json_names(filelist, &count);

    assets_metadata(onSuccess, onError, names, count);
    free_names(names, count);
}

/* The metadata of every file the CDN folder holds (none without a CDN folder). */
void _milenor_assets_load_all_metadata(void *onSuccess, void *onError)
{
    const char *cdn = getenv("MILENOR_CDN");
    DIR *dir = cdn != NULL ? opendir(cdn) : NULL;
    struct dirent *entry;
    char **names = NULL;
    int count = 0;

    while (dir != NULL && (entry = readdir(dir)) != NULL) {
        if (entry->d_type != DT_REG)
            continue;
        names = realloc(names, (count + 1) * sizeof *names);
        names[count++] = strdup(entry->d_name);
    }
    if (dir != NULL)
        closedir(dir);
    assets_metadata(onSuccess, onError, names, count);
    free_names(names, count);
}

/* The local path of a loaded asset (malloc'd), or NULL. */
char *_milenor_assets_get(const char *assetName)
{
    char path[PATH_MAX];

    return assetName != NULL && cache_file(assetName, path) && access(path, R_OK) == 0 ? strdup(path) : NULL;
}

char *_milenor_assets_getChecksum(const char *assetName)
{
    unsigned long long hash;
    long size;
    char *text;

    if (assetName == NULL || !cdn_hash(assetName, &hash, &size))
        return NULL;
    asprintf(&text, "%016llx", hash);
    return text;
}

/* ---- channel ---------------------------------------------------------- */

typedef struct {
    int32_t screenWidth;
    int32_t screenHeight;
    const char *channelId;
    const char *videoId;
    const char *groupId;
    const char *clientId;
} MilenorChannelParams;

typedef void (*milenor_ch_play_audio_cb)(const char *audioClipId);
typedef void (*milenor_ch_event_cb)(void);
typedef void (*milenor_ch_content_cb)(int numOfNewItems);

static struct {
    milenor_ch_event_cb shown;
    milenor_ch_event_cb closed;
    milenor_ch_event_cb loadingError;
    milenor_ch_content_cb newContent;
    int opened;
} g_channel;

/* playAudio is not kept: the view plays no sound. */
void _milenor_channel_setCallbacks(milenor_ch_play_audio_cb playAudio, milenor_ch_event_cb shown,
                                   milenor_ch_event_cb closed, milenor_ch_event_cb loadingError,
                                   milenor_ch_content_cb newContent)
{
    (void)playAudio;
    g_channel.shown = shown;
    g_channel.closed = closed;
    g_channel.loadingError = loadingError;
    g_channel.newContent = newContent;
}

void _milenor_channel_destroy(void)
{
    say("channel", "destroy");
    memset(&g_channel, 0, sizeof g_channel);
}

/* The view shows everything it holds, so no item is left new. */
static void channel_show(const char *what, const MilenorChannelParams *p)
{
    say("channel", "open %s %dx%d channel=%s video=%s group=%s", what, p->screenWidth, p->screenHeight,
        p->channelId ? p->channelId : "", p->videoId ? p->videoId : "", p->groupId ? p->groupId : "");
    g_channel.opened = 1;
    if (g_channel.shown != NULL)
        g_channel.shown();
    if (g_channel.newContent != NULL)
        g_channel.newContent(0);
}

void _milenor_channel_openView(const MilenorChannelParams *p)
{
    channel_show("view", p);
}

void _milenor_channel_loadChannelFromUrl(const char *url, const MilenorChannelParams *p)
{
    if (url == NULL || *url == '\0') {
        if (g_channel.loadingError != NULL)
            g_channel.loadingError();
        return;
    }
    channel_show(url, p);
}

void _milenor_channel_closeView(void)
{
    if (!g_channel.opened)
        return;
    g_channel.opened = 0;
    if (g_channel.closed != NULL)
        g_channel.closed();
}

/* The view has one page: going back closes it. */
void _milenor_channel_navigateBack(void)
{
    _milenor_channel_closeView();
}

int _milenor_channel_isChannelViewOpened(void)
{
    return g_channel.opened;
}

/* ---- app tracking and analytics --------------------------------------- */

void _milenor_apptrack_initialize(const char *appleId, const char *clientId, const char *urlScheme)
{
    say("apptrack", "initialize appleId=%s clientId=%s urlScheme=%s", appleId, clientId, urlScheme);
}

void _milenor_apptrack_destroy(void) { say("apptrack", "destroy"); }
void _milenor_apptrack_launch(void) { say("apptrack", "launch"); }
void _milenor_apptrack_signup(void) { say("apptrack", "signup"); }
void _milenor_apptrack_enabledebug(void) { say("apptrack", "enable debug"); }
void _milenor_apptrack_tutorialpassed(int tutorial) { say("apptrack", "tutorial passed %d", tutorial); }
void _milenor_apptrack_playerprogress(int level) { say("apptrack", "player progress %d", level); }
void _milenor_apptrack_freeformat(const char *eventName) { say("apptrack", "event %s", eventName); }
void _milenor_apptrack_setisupgrade(int isUpgrade) { say("apptrack", "is upgrade %d", isUpgrade); }
void _milenor_apptrack_sale(const char *amount) { say("apptrack", "sale %s", amount); }

void _milenor_analytics_logEvent(const char *eventName)
{
    say("analytics", "%s", eventName);
}

void _milenor_analytics_logEventWithParameters(const char *eventName, const char *parametersJson)
{
    say("analytics", "%s %s", eventName, parametersJson);
}

/* ---- notification service --------------------------------------------- */

typedef void (*milenor_ns_ok_cb)(void);
typedef void (*milenor_ns_err_cb)(int status, const char *errorMsg);

static struct {
    milenor_ns_ok_cb registerOk;
    milenor_ns_ok_cb unregisterOk;
    char *deviceToken;
} g_notification;

void _milenor_notificationService_initialize(const char *deviceToken)
{
    keep_string(&g_notification.deviceToken, deviceToken);
}

/* Registering and unregistering always succeed, so the error callbacks are not kept. */
void _milenor_notificationService_setCallbacks(milenor_ns_ok_cb registerOk, milenor_ns_err_cb registerError,
                                               milenor_ns_ok_cb unregisterOk, milenor_ns_err_cb unregisterError)
{
    (void)registerError;
    (void)unregisterError;
    g_notification.registerOk = registerOk;
    g_notification.unregisterOk = unregisterOk;
}

void _milenor_notificationService_registerDevice(void)
{
    if (g_notification.registerOk != NULL)
        g_notification.registerOk();
}

void _milenor_notificationService_unRegisterDevice(void)
{
    if (g_notification.unregisterOk != NULL)
        g_notification.unregisterOk();
}

void _milenor_notificationService_destroy(void)
{
    say("notifications", "destroy");
    keep_string(&g_notification.deviceToken, NULL);
}

/* ---- social sharing and age-gender query ------------------------------ */

typedef void (*milenor_sm_share_ok_cb)(const char *sharedPostId, int service, void *onSuccessPtr, void *onErrorPtr);
typedef void (*milenor_sm_appreq_ok_cb)(int service, void *onSuccessPtr, void *onErrorPtr);
typedef void (*milenor_sm_error_cb)(int error, int service, void *onSuccessPtr, void *onErrorPtr);
typedef void (*milenor_agq_completed_cb)(int age, const char *dob, const char *gender, void *onCompletedPtr, void *onCancelledPtr);
typedef void (*milenor_agq_cancelled_cb)(void *onCompletedPtr, void *onCancelledPtr);

enum { SOCIAL_REQUEST_FAILED = 1 };

/* No social network and no dialog is here: sharing and app requests fail, the query is
 * cancelled, so only the error callbacks are kept. */
static milenor_sm_error_cb g_socialError;
static milenor_agq_cancelled_cb g_ageGenderCancelled;

void _milenor_social_manager_setCallbacks(milenor_sm_share_ok_cb shareOk, milenor_sm_appreq_ok_cb appRequestOk,
                                          milenor_sm_error_cb error)
{
    (void)shareOk;
    (void)appRequestOk;
    g_socialError = error;
}

void _milenor_social_manager_share(const void *request, int service, void *onSuccess, void *onError)
{
    (void)request;
    if (g_socialError != NULL)
        g_socialError(SOCIAL_REQUEST_FAILED, service, onSuccess, onError);
}

void _milenor_social_manager_send_app_request(const void *request, int service, void *onSuccess, void *onError)
{
    _milenor_social_manager_share(request, service, onSuccess, onError);
}

void _milenor_age_gender_query_set_callbacks(milenor_agq_completed_cb completed, milenor_agq_cancelled_cb cancelled)
{
    (void)completed;
    g_ageGenderCancelled = cancelled;
}

void _milenor_age_gender_query_show(int cancellable, const char *titleText, void *onCompleted, void *onCancelled)
{
    (void)cancellable;
    (void)titleText;
    if (g_ageGenderCancelled != NULL)
        g_ageGenderCancelled(onCompleted, onCancelled);
}

/* ---- messaging: remote actors ----------------------------------------- */

/* MilenorActorProxy.ActorDescriptor. The messaging callbacks are the stand-in's own
 * (src declares none): MilenorMessagingImpl registers them. */
typedef struct {
    int32_t milenorActorInternalHandle;
} MilenorActorDescriptor;

typedef void (*milenor_msg_actor_cb)(int handle);
typedef void (*milenor_msg_actor_err_cb)(int handle, int error);

enum { ACTOR_ERROR_UNSPECIFIED = 0, ACTOR_ERROR_SERVICE_NOT_AVAILABLE = 1 };
#define MAX_ACTORS 1024

static struct {
    milenor_msg_actor_cb created;
    milenor_msg_actor_err_cb creationError;
    milenor_msg_actor_cb deleted;
    milenor_msg_actor_err_cb deletionError;
    int lastHandle;
    unsigned char live[MAX_ACTORS + 1];
} g_messaging;

void _milenor_messaging_setCallbacks(milenor_msg_actor_cb created, milenor_msg_actor_err_cb creationError,
                                     milenor_msg_actor_cb deleted, milenor_msg_actor_err_cb deletionError)
{
    g_messaging.created = created;
    g_messaging.creationError = creationError;
    g_messaging.deleted = deleted;
    g_messaging.deletionError = deletionError;
}

/* Gives the actor a new handle (written into its descriptor). */
void _milenor_messaging_create_remote_actor(MilenorActorDescriptor *actorDescriptor, const char *permissionsJson)
{
    (void)permissionsJson;
    if (g_messaging.lastHandle == MAX_ACTORS) {
        if (g_messaging.creationError != NULL)
            g_messaging.creationError(0, ACTOR_ERROR_SERVICE_NOT_AVAILABLE);
        return;
    }
    actorDescriptor->milenorActorInternalHandle = ++g_messaging.lastHandle;
    g_messaging.live[g_messaging.lastHandle] = 1;
    if (g_messaging.created != NULL)
        g_messaging.created(g_messaging.lastHandle);
}

void _milenor_messaging_delete_remote_actor(void *milenorActorProxyHandle)
{
    int handle = HANDLE(milenorActorProxyHandle);

    if (handle <= 0 || handle > MAX_ACTORS || !g_messaging.live[handle]) {
        if (g_messaging.deletionError != NULL)
            g_messaging.deletionError(handle, ACTOR_ERROR_UNSPECIFIED);
        return;
    }
    g_messaging.live[handle] = 0;
    if (g_messaging.deleted != NULL)
        g_messaging.deleted(handle);
}

/* Forgets the callbacks; the actors stay (they are the backend's). */
void _milenor_messaging_cleanup(void)
{
    say("messaging", "cleanup");
    _milenor_messaging_setCallbacks(NULL, NULL, NULL, NULL);
}
