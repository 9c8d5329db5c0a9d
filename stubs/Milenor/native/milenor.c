/* Stand-in for the Milenor SDK's native library (libmilenor), which is not here.
 * It keeps its state in memory for the life of the process and answers as
 * ../shared/DESIGN.md ("The SDK stand-in") and native-contract.md describe. */
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include "milenor.h"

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
void copy_out(char *buf, int bufLength, const char *text)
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
void keep_string(char **slot, const char *text)
{
    free(*slot);
    *slot = text != NULL ? strdup(text) : NULL;
}

/* Writes text as a JSON string. */
static void json_str(FILE *f, const char *text)
{
    fputc('"', f);
    for (; text != NULL && *text != '\0'; text++) {
        if (*text == '"' || *text == '\\')
            fprintf(f, "\\%c", *text);
        else if ((unsigned char)*text < 0x20)
            fprintf(f, "\\u%04x", (unsigned char)*text);
        else
            fputc(*text, f);
    }
    fputc('"', f);
}

static const char *json_ws(const char *p)
{
    while (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n')
        p++;
    return p;
}

/* The end of the JSON value at p, or NULL when it is cut short. */
static const char *json_end(const char *p)
{
    int depth = 0;

    p = json_ws(p);
    do {
        if (*p == '\0')
            return NULL;
        if (*p == '"') {
            for (p++; *p != '"'; p++)
                if (*p == '\0' || (*p == '\\' && *++p == '\0'))
                    return NULL;
            p++;
        } else if (*p == '{' || *p == '[') {
            depth++;
            p++;
        } else if (*p == '}' || *p == ']') {
            if (--depth < 0)
                return NULL;
            p++;
        } else if (depth == 0) {
            while (*p != '\0' && strchr(",}] \t\r\n", *p) == NULL)
                p++;
        } else {
            p++;
        }
    } while (depth > 0);
    return p;
}

/* The value of member key of the JSON object at p (*end: its end), or NULL. */
static const char *json_member(const char *p, const char *key, const char **end)
{
    size_t n = strlen(key);

    p = json_ws(p);
    if (*p != '{')
        return NULL;
    for (p = json_ws(p + 1); *p == '"'; p = json_ws(*p == ',' ? p + 1 : p)) {
        const char *name = p, *nameEnd = json_end(p), *value;

        if (nameEnd == NULL || *(p = json_ws(nameEnd)) != ':')
            return NULL;
        value = json_ws(p + 1);
        *end = json_end(value);
        if (*end == NULL || *end == value)
            return NULL;
        if ((size_t)(nameEnd - name) == n + 2 && strncmp(name + 1, key, n) == 0)
            return value;
        p = json_ws(*end);
    }
    return NULL;
}

/* A malloc'd copy of the JSON string from p to end, or NULL when it is no string. */
static char *json_text(const char *p, const char *end)
{
    char *text, *o, hex[5] = "";
    unsigned long c;

    if (*p != '"')
        return NULL;
    text = o = malloc((size_t)(end - p));
    for (p++; p < end - 1; p++) {
        if (*p != '\\') {
            *o++ = *p;
            continue;
        }
        switch (*++p) {
        case 'b': *o++ = '\b'; break;
        case 'f': *o++ = '\f'; break;
        case 'n': *o++ = '\n'; break;
        case 'r': *o++ = '\r'; break;
        case 't': *o++ = '\t'; break;
        case 'u':
            if (p + 4 >= end - 1)
                break;
            memcpy(hex, p + 1, 4);
            c = strtoul(hex, NULL, 16);
            p += 4;
            if (c < 0x80) {
                *o++ = (char)c;
            } else if (c < 0x800) {
                *o++ = (char)(0xC0 | c >> 6);
                *o++ = (char)(0x80 | (c & 0x3F));
            } else {
                *o++ = (char)(0xE0 | c >> 12);
                *o++ = (char)(0x80 | (c >> 6 & 0x3F));
                *o++ = (char)(0x80 | (c & 0x3F));
            }
            break;
        default: *o++ = *p;
        }
    }
    *o = '\0';
    return text;
}

/* 1 when item is one of the ","-separated items of list. */
static int in_list(const char *list, const char *item)
{
    size_t n = strlen(item);

    for (;;) {
        if (strncmp(list, item, n) == 0 && (list[n] == ',' || list[n] == '\0'))
            return 1;
        list = strchr(list, ',');
        if (list == NULL)
            return 0;
        list++;
    }
}

/* A value kept under (scope, owner, key): storage entries and configuration overwrites. */
typedef struct entry {
    int scope;
    char *owner, *key, *value;
    struct entry *next;
} entry;

static entry *find_entry(entry *list, int scope, const char *owner, const char *key)
{
    for (; list != NULL; list = list->next)
        if (list->scope == scope && strcmp(list->owner, owner) == 0 && strcmp(list->key, key) == 0)
            return list;
    return NULL;
}

static void put_entry(entry **list, int scope, const char *owner, const char *key, const char *value)
{
    entry *e = find_entry(*list, scope, owner, key);

    if (e == NULL) {
        e = calloc(1, sizeof *e);
        e->scope = scope;
        keep_string(&e->owner, owner);
        keep_string(&e->key, key);
        e->next = *list;
        *list = e;
    }
    keep_string(&e->value, value);
}

/* ---- identity (native-contract.md §3) ------------------------------- */

enum { USER_GUEST = 0, USER_REGISTERED = 1, USER_NOT_AVAILABLE = 2 };

static struct {
    int status;              /* MilenorIdentity.UserType */
    char accountId[64];
    char name[128];
    char socialNetwork[32];  /* "" for an account of no social network */
} g_identity = { USER_NOT_AVAILABLE, "", "", "" };

int identity_signed_in(void)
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

enum { LOGIN_AUTOMATIC = 0, LOGIN_GUEST = 1 };
enum { ID_INVALID_ACCOUNT = 2, ID_UNKNOWN = 5 };

typedef void (*milenor_identity_void_cb)(void);
typedef void (*milenor_identity_error_cb)(int errorCode, const char *message);
typedef void (*milenor_identity_time_cb)(int time);
typedef void (*milenor_identity_token_cb)(const char *accessToken);
typedef void (*milenor_identity_profiles_cb)(const char *usersJson);
typedef void (*milenor_identity_nick_ok_cb)(int isValid, const char *validationMessage,
                                            void *onSuccessPtr, void *onErrorPtr);
typedef void (*milenor_identity_nick_err_cb)(const char *message, void *onSuccessPtr, void *onErrorPtr);

static struct {
    milenor_identity_void_cb loggedIn;
    milenor_identity_error_cb loginError;
    milenor_identity_time_cb timeSuccess;
    milenor_identity_error_cb timeError;
    milenor_identity_token_cb accessTokenSuccess;
    milenor_identity_error_cb accessTokenError;
    milenor_identity_profiles_cb profilesSuccess;
    milenor_identity_error_cb profilesError;
    milenor_identity_nick_ok_cb nicknameSuccess;
    milenor_identity_nick_err_cb nicknameError;
} g_identityCb;

/* Guest accounts made so far: guest-1 .. guest-g_guests. */
static int g_guests;

void _milenor_identity_setCallbacks(milenor_identity_void_cb loggedIn, milenor_identity_error_cb loginError,
                                    milenor_identity_time_cb timeSuccess, milenor_identity_error_cb timeError,
                                    milenor_identity_token_cb accessTokenSuccess,
                                    milenor_identity_error_cb accessTokenError,
                                    milenor_identity_profiles_cb getUserProfilesSuccess,
                                    milenor_identity_error_cb getUserProfilesError,
                                    milenor_identity_nick_ok_cb validateNicknameSuccess,
                                    milenor_identity_nick_err_cb validateNicknameError)
{
    g_identityCb.loggedIn = loggedIn;
    g_identityCb.loginError = loginError;
    g_identityCb.timeSuccess = timeSuccess;
    g_identityCb.timeError = timeError;
    g_identityCb.accessTokenSuccess = accessTokenSuccess;
    g_identityCb.accessTokenError = accessTokenError;
    g_identityCb.profilesSuccess = getUserProfilesSuccess;
    g_identityCb.profilesError = getUserProfilesError;
    g_identityCb.nicknameSuccess = validateNicknameSuccess;
    g_identityCb.nicknameError = validateNicknameError;
}

/* Automatic and guest login sign in a new guest account; no social network is here. */
void _milenor_identity_login_by_method(int loginMethod)
{
    if (loginMethod != LOGIN_AUTOMATIC && loginMethod != LOGIN_GUEST) {
        if (g_identityCb.loginError != NULL)
            g_identityCb.loginError(ID_UNKNOWN, "No social network is here to sign in with.");
        return;
    }
    g_guests++;
    snprintf(g_identity.accountId, sizeof g_identity.accountId, "guest-%d", g_guests);
    snprintf(g_identity.name, sizeof g_identity.name, "Guest %d", g_guests);
    g_identity.socialNetwork[0] = '\0';
    g_identity.status = USER_GUEST;
    if (g_identityCb.loggedIn != NULL)
        g_identityCb.loggedIn();
}

void _milenor_identity_login_with_ui(int view)
{
    (void)view;
    if (g_identityCb.loginError != NULL)
        g_identityCb.loginError(ID_UNKNOWN, "No login view is here.");
}

void _milenor_identity_logout(void)
{
    g_identity.status = USER_NOT_AVAILABLE;
}

void _milenor_identity_fetch_accesstoken(void)
{
    char token[96];

    if (!identity_signed_in()) {
        if (g_identityCb.accessTokenError != NULL)
            g_identityCb.accessTokenError(ID_INVALID_ACCOUNT, "No user is signed in.");
        return;
    }
    snprintf(token, sizeof token, "token-%s", g_identity.accountId);
    if (g_identityCb.accessTokenSuccess != NULL)
        g_identityCb.accessTokenSuccess(token);
}

int _milenor_identity_isServiceAvailable(const char *serviceName)
{
    return serviceName != NULL;
}

void _milenor_identity_time(void)
{
    if (g_identityCb.timeSuccess != NULL)
        g_identityCb.timeSuccess((int)time(NULL));
}

void _milenor_identity_get_nickname(char *buf, int bufLength)
{
    _milenor_identity_get_user_profile(buf, bufLength);
}

/* No image host is here: no avatar address. */
void _milenor_identity_getAvatar(int dimension, char *buf, int bufLength)
{
    (void)dimension;
    copy_out(buf, bufLength, "");
}

/* The guest accounts made so far whose ids are among accountIDs. */
void _milenor_identity_get_user_profiles(const char *accountIDs)
{
    char *json = NULL, id[32];
    size_t length;
    FILE *f = open_memstream(&json, &length);
    int k, count = 0;

    fputc('[', f);
    for (k = 1; k <= g_guests && accountIDs != NULL; k++) {
        snprintf(id, sizeof id, "guest-%d", k);
        if (!in_list(accountIDs, id))
            continue;
        fprintf(f, "%s{\"accountId\":\"%s\",\"nickName\":\"Guest %d\"}", count++ ? "," : "", id, k);
    }
    fputc(']', f);
    fclose(f);
    if (g_identityCb.profilesSuccess != NULL)
        g_identityCb.profilesSuccess(json);
    free(json);
}

/* A nickname is valid when it is not empty. */
void _milenor_identity_validate_nickname(const char *nickname, int checkUnique, void *onSuccess, void *onError)
{
    int valid = nickname != NULL && nickname[0] != '\0';

    (void)checkUnique;
    if (g_identityCb.nicknameSuccess != NULL)
        g_identityCb.nicknameSuccess(valid, valid ? "" : "The nickname is empty.", onSuccess, onError);
}

/* ---- manager and utils (native-contract.md §1, §2) ------------------ */

typedef struct MilenorIdentityParams {
    /* serverUrl, clientId, clientSecret, clientVersion, locale, distributionChannel, definition, buildId */
    const char *field[8];
} MilenorIdentityParams;

static const char *const g_paramNames[8] = {
    "serverUrl", "clientId", "clientSecret", "clientVersion", "locale", "distributionChannel", "definition", "buildId"
};

static struct {
    char *params[8];
    int active;
    float lastUpdate;
} g_sdk = { { NULL }, 1, 0 };

static entry *g_overwrites;

void _milenor_initializeSdk(MilenorIdentityParams *parameters, int shouldEnableAnalytics, const char *publisherName,
                            const char *productName, const char *absolutePath)
{
    int i;

    (void)shouldEnableAnalytics;
    (void)publisherName;
    (void)productName;
    (void)absolutePath;
    for (i = 0; i < 8; i++)
        keep_string(&g_sdk.params[i], parameters != NULL ? parameters->field[i] : NULL);
}

void _milenor_destroySdk(void)
{
}

void _milenor_update(float deltaTime)
{
    g_sdk.lastUpdate = deltaTime;
}

void _milenor_activate(int shouldBeActivated)
{
    g_sdk.active = shouldBeActivated;
}

void _milenor_overwriteServiceConfiguration(const char *name, const char *url)
{
    if (name != NULL)
        put_entry(&g_overwrites, 0, "", name, url);
}

/* What overwriteServiceConfiguration set for key, else the identity parameter of that name. */
char *_milenor_identity_get_configuration_parameter(const char *key)
{
    entry *e = key != NULL ? find_entry(g_overwrites, 0, "", key) : NULL;
    int i;

    if (e != NULL && e->value != NULL)
        return strdup(e->value);
    for (i = 0; i < 8 && key != NULL; i++)
        if (strcmp(key, g_paramNames[i]) == 0 && g_sdk.params[i] != NULL)
            return strdup(g_sdk.params[i]);
    return NULL;
}

/* ---- storage (native-contract.md §5) -------------------------------- */

enum { SCOPE_USER = 0, ST_MALFORMED = 1, ST_NO_SUCH_KEY = 2 };

typedef void (*milenor_storage_get_cb)(const char *key, const char *value, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_storage_get_err_cb)(const char *key, int errorCode, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_storage_set_cb)(const char *key, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_storage_set_err_cb)(const char *key, int errorCode, const char *localValue,
                                           const char *remoteValue, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_storage_getby_cb)(const char *key, const char *accountData, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_storage_getby_err_cb)(const char *key, int errorCode, int onSuccessPtr, int onErrorPtr);

static struct {
    milenor_storage_get_cb get;
    milenor_storage_get_err_cb getError;
    milenor_storage_set_cb set;
    milenor_storage_set_err_cb setError;
    milenor_storage_getby_cb getBy;
    milenor_storage_getby_err_cb getByError;
} g_storageCb;

/* One map per scope; the user scope's values are kept per signed-in account. */
static entry *g_storage;

static const char *storage_owner(int scope)
{
    return scope == SCOPE_USER && identity_signed_in() ? g_identity.accountId : "";
}

void _milenor_storage_setCallbacks(milenor_storage_get_cb get, milenor_storage_get_err_cb getError,
                                   milenor_storage_set_cb set, milenor_storage_set_err_cb setError,
                                   milenor_storage_getby_cb getBy, milenor_storage_getby_err_cb getByError)
{
    g_storageCb.get = get;
    g_storageCb.getError = getError;
    g_storageCb.set = set;
    g_storageCb.setError = setError;
    g_storageCb.getBy = getBy;
    g_storageCb.getByError = getByError;
}

void _milenor_storage_destroy(void)
{
}

void _milenor_storage_get(int scope, const char *key, void *onSuccess, void *onError)
{
    entry *e = key != NULL ? find_entry(g_storage, scope, storage_owner(scope), key) : NULL;

    if (e != NULL) {
        if (g_storageCb.get != NULL)
            g_storageCb.get(key, e->value, (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
    } else if (g_storageCb.getError != NULL) {
        g_storageCb.getError(key, key != NULL ? ST_NO_SUCH_KEY : ST_MALFORMED, (int)(intptr_t)onSuccess,
                             (int)(intptr_t)onError);
    }
}

/* Answers {"accountId":"value",...} for the ids whose value of key is kept. */
void _milenor_storage_get_by_accountId(int scope, const char *accountIDs, const char *key, void *onSuccess,
                                       void *onError)
{
    char *json = NULL;
    size_t length;
    FILE *f;
    entry *e;
    int count = 0;

    if (accountIDs == NULL || key == NULL) {
        if (g_storageCb.getByError != NULL)
            g_storageCb.getByError(key, ST_MALFORMED, (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
        return;
    }
    f = open_memstream(&json, &length);
    fputc('{', f);
    for (e = g_storage; e != NULL; e = e->next) {
        if (e->scope != scope || strcmp(e->key, key) != 0 || !in_list(accountIDs, e->owner))
            continue;
        if (count++)
            fputc(',', f);
        json_str(f, e->owner);
        fputc(':', f);
        json_str(f, e->value);
    }
    fputc('}', f);
    fclose(f);
    if (g_storageCb.getBy != NULL)
        g_storageCb.getBy(key, json, (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
    free(json);
}

void _milenor_storage_set(int scope, const char *key, const char *value, void *onSuccess, void *onError)
{
    if (key == NULL || value == NULL) {
        if (g_storageCb.setError != NULL)
            g_storageCb.setError(key, ST_MALFORMED, value, NULL, (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
        return;
    }
    put_entry(&g_storage, scope, storage_owner(scope), key, value);
    if (g_storageCb.set != NULL)
        g_storageCb.set(key, (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
}
