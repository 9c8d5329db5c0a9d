/* Stand-in for the Milenor SDK's native library (libmilenor), which is not here.
 * It keeps its state in memory for the life of the process. */
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include "milenor.h"

/* Layouts of the managed structs (the .cs files of stubs/Milenor) that the functions
 * below read:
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

/* ---- identity --------------------------------------------------------- */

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

/* The signed-in account's id, "" when nobody is signed in. */
static const char *current_account(void)
{
    return identity_signed_in() ? g_identity.accountId : "";
}

void _milenor_identity_getSharedAccountId(char *buf, int bufLength)
{
    copy_out(buf, bufLength, current_account());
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

/* ---- manager and utils ------------------------------------------------ */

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
    int eventAvailable;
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
    g_sdk.eventAvailable = 1;
}

/* The event service: started with the SDK, until it is destroyed. */
int _milenor_event_is_available(void)
{
    return g_sdk.eventAvailable;
}

void _milenor_event_destroy(void)
{
    say("event", "destroy");
    g_sdk.eventAvailable = 0;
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

/* ---- storage ---------------------------------------------------------- */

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
    return scope == SCOPE_USER ? current_account() : "";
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

/* ---- leaderboard ------------------------------------------------------ */

enum { LB_NO_SUCH_LEVEL = 1, LB_MALFORMED = 2 };

typedef void (*milenor_lb_submit_ok_cb)(void *onSuccessPtr, void *onErrorPtr);
typedef void (*milenor_lb_json_ok_cb)(const char *json, void *onSuccessPtr, void *onErrorPtr);
typedef void (*milenor_lb_error_cb)(int errorCode, void *onSuccessPtr, void *onErrorPtr);

typedef struct MilenorLeaderboardQueryParam {
    const char *leaderboardId;
    const char *level;
    const char *accountIds;
    int32_t offset;
    uint32_t limit;
} MilenorLeaderboardQueryParam;

static struct {
    milenor_lb_submit_ok_cb submitted;
    milenor_lb_json_ok_cb matchmade, fetchedScore, fetchedScores, queried;
    milenor_lb_error_cb error;
} g_lbCb;

/* The best score submitted by each account for each level (submissions name no leaderboard). */
typedef struct score {
    char *level, *account, *properties;
    long long points;
    struct score *next;
} score;

static score *g_scores;

void _milenor_leaderboard_initalize(void)
{
}

void _milenor_leaderboard_set_callbacks(milenor_lb_submit_ok_cb submitScoreSuccess, milenor_lb_json_ok_cb matchmakeSuccess,
                                        milenor_lb_json_ok_cb fetchScoreSuccess, milenor_lb_json_ok_cb fetchScoresSuccess,
                                        milenor_lb_json_ok_cb queryScoresSuccess, milenor_lb_error_cb error)
{
    g_lbCb.submitted = submitScoreSuccess;
    g_lbCb.matchmade = matchmakeSuccess;
    g_lbCb.fetchedScore = fetchScoreSuccess;
    g_lbCb.fetchedScores = fetchScoresSuccess;
    g_lbCb.queried = queryScoresSuccess;
    g_lbCb.error = error;
}

void _milenor_leaderboard_destroy(void)
{
}

static void lb_fail(int code, void *onSuccess, void *onError)
{
    if (g_lbCb.error != NULL)
        g_lbCb.error(code, onSuccess, onError);
}

static void lb_json(milenor_lb_json_ok_cb ok, char *json, void *onSuccess, void *onError)
{
    if (ok != NULL)
        ok(json, onSuccess, onError);
    free(json);
}

/* Keeps the score object at p for the signed-in account; 0, or the error code. */
static int lb_keep(const char *p)
{
    const char *levelEnd, *pointsEnd, *propertiesEnd, *level, *points, *properties;
    char *name, *stop = NULL;
    long long value = 0;
    score *s;

    level = json_member(p, "level", &levelEnd);
    points = json_member(p, "points", &pointsEnd);
    properties = json_member(p, "properties", &propertiesEnd);
    name = level != NULL ? json_text(level, levelEnd) : NULL;
    if (points != NULL)
        value = strtoll(points, &stop, 10);
    if (name == NULL || points == NULL || stop != pointsEnd) {
        free(name);
        return LB_MALFORMED;
    }
    for (s = g_scores; s != NULL; s = s->next)
        if (strcmp(s->level, name) == 0 && strcmp(s->account, current_account()) == 0)
            break;
    if (s == NULL) {
        s = calloc(1, sizeof *s);
        s->level = name;
        keep_string(&s->account, current_account());
        s->points = LLONG_MIN;
        s->next = g_scores;
        g_scores = s;
    } else {
        free(name);
    }
    if (value >= s->points) {
        s->points = value;
        free(s->properties);
        s->properties = properties != NULL && *properties == '{' ? strndup(properties, (size_t)(propertiesEnd - properties))
                                                                 : strdup("{}");
    }
    return 0;
}

static void lb_write(FILE *f, const score *s)
{
    fputs("{\"level\":", f);
    json_str(f, s->level);
    fputs(",\"accountId\":", f);
    json_str(f, s->account);
    fprintf(f, ",\"points\":%lld,\"properties\":%s}", s->points, s->properties);
}

static int lb_higher(const void *a, const void *b)
{
    long long x = (*(score *const *)a)->points, y = (*(score *const *)b)->points;

    return x < y ? 1 : x > y ? -1 : 0;
}

/* Answers the level's scores ranked, as {"accountId":[score],...}: those of the accounts in ids
 * (all when NULL), from position first (counted from the signed-in account's rank when
 * aroundMe), at most limit. NoSuchLevel when no score of the level is kept. */
static void lb_answer(milenor_lb_json_ok_cb ok, const char *level, const char *ids, long first, uint32_t limit,
                      int aroundMe, void *onSuccess, void *onError)
{
    score **ranked = NULL, *s;
    char *json = NULL;
    size_t length;
    FILE *f;
    long n = 0, i, position = 0;
    uint32_t count = 0;

    for (s = g_scores; s != NULL && level != NULL; s = s->next)
        if (strcmp(s->level, level) == 0) {
            ranked = realloc(ranked, (size_t)(n + 1) * sizeof *ranked);
            ranked[n++] = s;
        }
    if (n == 0) {
        lb_fail(LB_NO_SUCH_LEVEL, onSuccess, onError);
        return;
    }
    qsort(ranked, (size_t)n, sizeof *ranked, lb_higher);
    for (i = 0; i < n && aroundMe; i++)
        if (strcmp(ranked[i]->account, current_account()) == 0)
            first += i;
    f = open_memstream(&json, &length);
    fputc('{', f);
    for (i = 0; i < n && count < limit; i++) {
        if ((ids != NULL && !in_list(ids, ranked[i]->account)) || position++ < first)
            continue;
        fputs(count++ ? "," : "", f);
        json_str(f, ranked[i]->account);
        fputs(":[", f);
        lb_write(f, ranked[i]);
        fputc(']', f);
    }
    fputc('}', f);
    fclose(f);
    free(ranked);
    lb_json(ok, json, onSuccess, onError);
}

static void lb_submitted(int code, void *onSuccess, void *onError)
{
    if (code != 0)
        lb_fail(code, onSuccess, onError);
    else if (g_lbCb.submitted != NULL)
        g_lbCb.submitted(onSuccess, onError);
}

int64_t _milenor_leaderboard_submit_score(const char *scoreJson, void *onSuccess, void *onError)
{
    lb_submitted(scoreJson != NULL ? lb_keep(scoreJson) : LB_MALFORMED, onSuccess, onError);
    return 0;
}

/* Keeps each score of the array in turn; the first malformed one ends the request. */
int64_t _milenor_leaderboard_submit_scores(const char *scoresJson, void *onSuccess, void *onError)
{
    const char *p = scoresJson != NULL ? json_ws(scoresJson) : "", *end;
    int code = *p == '[' ? 0 : LB_MALFORMED;

    if (code == 0)
        p = json_ws(p + 1);
    while (code == 0 && *p != ']') {
        end = json_end(p);
        code = end != NULL ? lb_keep(p) : LB_MALFORMED;
        if (code == 0 && *(p = json_ws(end)) == ',')
            p = json_ws(p + 1);
        else if (code == 0 && *p != ']')
            code = LB_MALFORMED;
    }
    lb_submitted(code, onSuccess, onError);
    return 0;
}

int64_t _milenor_leaderboard_matchmake(const char *leaderboardId, const char *level, int32_t offset, uint32_t limit,
                                       void *onSuccess, void *onError)
{
    (void)leaderboardId;
    lb_answer(g_lbCb.matchmade, level, NULL, offset, limit, 1, onSuccess, onError);
    return 0;
}

/* The signed-in account's score of the level. */
int64_t _milenor_leaderboard_fetch_score(const char *leaderboardId, const char *level, void *onSuccess, void *onError)
{
    char *json = NULL;
    size_t length;
    FILE *f;
    score *s;

    (void)leaderboardId;
    for (s = g_scores; s != NULL && level != NULL; s = s->next)
        if (strcmp(s->level, level) == 0 && strcmp(s->account, current_account()) == 0)
            break;
    if (s == NULL) {
        lb_fail(LB_NO_SUCH_LEVEL, onSuccess, onError);
        return 0;
    }
    f = open_memstream(&json, &length);
    lb_write(f, s);
    fclose(f);
    lb_json(g_lbCb.fetchedScore, json, onSuccess, onError);
    return 0;
}

int64_t _milenor_leaderboard_fetch_scores(const char *accountIds, const char *leaderboardId, const char *level,
                                          void *onSuccess, void *onError)
{
    (void)leaderboardId;
    lb_answer(g_lbCb.fetchedScores, level, accountIds != NULL ? accountIds : "", 0, UINT32_MAX, 0, onSuccess, onError);
    return 0;
}

int64_t _milenor_leaderboard_query_scores(MilenorLeaderboardQueryParam *param, void *onSuccess, void *onError)
{
    if (param == NULL)
        lb_fail(LB_MALFORMED, onSuccess, onError);
    else
        lb_answer(g_lbCb.queried, param->level, param->accountIds, param->offset, param->limit, 0, onSuccess, onError);
    return 0;
}

/* ---- friends and friends store ---------------------------------------- */

enum { FR_CONNECTION_FAILED = 3, FR_NO_PROFILE = 2 };

typedef void (*milenor_fr_connect_ok_cb)(const char *connectedDataJson, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_fr_connect_err_cb)(int network, int errorCode, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_fr_isconn_ok_cb)(const char *profileInIdentityJson, const char *profileInDeviceJson,
                                        int network, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_fr_isconn_err_cb)(const char *profileInIdentityJson, const char *profileInDeviceJson,
                                         int network, int errorCode, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_fr_friends_ok_cb)(const char *friendsArrayJson, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_fr_friends_err_cb)(int errorCode, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_fr_disc_cb)(int network, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_friends_store_refreshed_cb)(void);

static struct {
    milenor_fr_connect_ok_cb connected;
    milenor_fr_connect_err_cb connectError;
    milenor_fr_isconn_ok_cb isConnected;
    milenor_fr_isconn_err_cb isConnectedError;
    milenor_fr_friends_ok_cb friends;
    milenor_fr_friends_err_cb friendsError;
    milenor_fr_disc_cb disconnected, disconnectError;
    milenor_friends_store_refreshed_cb storeRefreshed;
} g_friendsCb;

void _milenor_friends_setCallbacks(milenor_fr_connect_ok_cb connectSuccess, milenor_fr_connect_err_cb connectError,
                                   milenor_fr_isconn_ok_cb isConnectedSuccess, milenor_fr_isconn_err_cb isConnectedError,
                                   milenor_fr_friends_ok_cb friendsSuccess, milenor_fr_friends_err_cb friendsError,
                                   milenor_fr_disc_cb disconnectSuccess, milenor_fr_disc_cb disconnectError)
{
    g_friendsCb.connected = connectSuccess;
    g_friendsCb.connectError = connectError;
    g_friendsCb.isConnected = isConnectedSuccess;
    g_friendsCb.isConnectedError = isConnectedError;
    g_friendsCb.friends = friendsSuccess;
    g_friendsCb.friendsError = friendsError;
    g_friendsCb.disconnected = disconnectSuccess;
    g_friendsCb.disconnectError = disconnectError;
}

void _milenor_friends_initialize(const int32_t *networks, int32_t size)
{
    (void)networks;
    (void)size;
}

void _milenor_friends_destroy(void)
{
}

/* No social network is here: connecting fails, no profile is connected, there are no friends. */
void _milenor_friends_connect(void *onSuccess, void *onError, int socialNetwork)
{
    if (g_friendsCb.connectError != NULL)
        g_friendsCb.connectError(socialNetwork, FR_CONNECTION_FAILED, (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
}

void _milenor_friends_is_connected(void *onSuccess, void *onError, int socialNetwork)
{
    if (g_friendsCb.isConnectedError != NULL)
        g_friendsCb.isConnectedError("{}", "{}", socialNetwork, FR_NO_PROFILE, (int)(intptr_t)onSuccess,
                                     (int)(intptr_t)onError);
}

void _milenor_friends_get_friends(void *onSuccess, void *onError)
{
    if (g_friendsCb.friends != NULL)
        g_friendsCb.friends("[]", (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
}

void _milenor_friends_disconnect(void *onSuccess, void *onError, int socialNetwork)
{
    if (g_friendsCb.disconnectError != NULL)
        g_friendsCb.disconnectError(socialNetwork, (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
}

/* The store is filled (with no friends) as it is created. */
void _milenor_friends_store_create(milenor_friends_store_refreshed_cb refreshed)
{
    g_friendsCb.storeRefreshed = refreshed;
    if (refreshed != NULL)
        refreshed();
}

char *_milenor_friends_store_get_friend(const char *accountId)
{
    (void)accountId;
    return NULL;
}

char *_milenor_friends_store_get_friends(const char *excludedAccountIds)
{
    (void)excludedAccountIds;
    return strdup("[]");
}

char *_milenor_friends_store_get_social_network_friends(int socialNetwork, int maxNumber, const char *excludedUids)
{
    (void)socialNetwork;
    (void)maxNumber;
    (void)excludedUids;
    return strdup("[]");
}

/* ---- mailbox ---------------------------------------------------------- */

enum { MB_INVALID_PARAMETERS = 1, MB_NOT_PERMITTED = 2 };
enum { MB_UNSYNCHRONIZED = 0, MB_SYNCHRONIZING = 1, MB_SYNCHRONIZED = 2 };

typedef void (*milenor_mb_ok_cb)(int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_mb_err_cb)(int errorCode, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_mb_state_cb)(int state);
typedef void (*milenor_mb_msgs_cb)(const char *messagesJson);

static struct {
    milenor_mb_ok_cb sent, erased;
    milenor_mb_err_cb sendError, eraseError;
    milenor_mb_state_cb stateChanged;
    milenor_mb_msgs_cb received;
} g_mailCb;

typedef struct mail {
    int id;
    char *to, *from, *content;
    long long timestamp;
    struct mail *next;
} mail;

static struct {
    mail *messages;
    int lastId, state, monitoring;
} g_mailbox;

void _milenor_mailbox_setCallbacks(milenor_mb_ok_cb sendOk, milenor_mb_err_cb sendErr, milenor_mb_ok_cb eraseOk,
                                   milenor_mb_err_cb eraseErr, milenor_mb_state_cb stateChanged,
                                   milenor_mb_msgs_cb messagesReceived)
{
    g_mailCb.sent = sendOk;
    g_mailCb.sendError = sendErr;
    g_mailCb.erased = eraseOk;
    g_mailCb.eraseError = eraseErr;
    g_mailCb.stateChanged = stateChanged;
    g_mailCb.received = messagesReceived;
}

void _milenor_mailbox_initialize(void)
{
}

void _milenor_mailbox_cleanup(void)
{
    g_mailbox.monitoring = 0;
}

int _milenor_mailbox_state(void)
{
    return g_mailbox.state;
}

void _milenor_mailbox_send(const char *accountId, const char *content, void *onSuccess, void *onError)
{
    int code = accountId == NULL || accountId[0] == '\0' || content == NULL ? MB_INVALID_PARAMETERS
             : !identity_signed_in() ? MB_NOT_PERMITTED : 0;
    mail *m;

    if (code != 0) {
        if (g_mailCb.sendError != NULL)
            g_mailCb.sendError(code, (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
        return;
    }
    m = calloc(1, sizeof *m);
    m->id = ++g_mailbox.lastId;
    keep_string(&m->to, accountId);
    keep_string(&m->from, g_identity.accountId);
    keep_string(&m->content, content);
    m->timestamp = (long long)time(NULL);
    m->next = g_mailbox.messages;
    g_mailbox.messages = m;
    if (g_mailCb.sent != NULL)
        g_mailCb.sent((int)(intptr_t)onSuccess, (int)(intptr_t)onError);
}

/* The signed-in account's messages, oldest first, as a JSON array (malloc'd). */
char *_milenor_mailbox_getMessages(void)
{
    char *json = NULL;
    size_t length;
    FILE *f = open_memstream(&json, &length);
    int id, count = 0;
    mail *m;

    fputc('[', f);
    for (id = 1; id <= g_mailbox.lastId; id++)
        for (m = g_mailbox.messages; m != NULL; m = m->next) {
            if (m->id != id || strcmp(m->to, current_account()) != 0)
                continue;
            fprintf(f, "%s{\"id\":\"%d\",\"senderID\":", count++ ? "," : "", m->id);
            json_str(f, m->from);
            fputs(",\"creatorID\":", f);
            json_str(f, m->from);
            fputs(",\"content\":", f);
            json_str(f, m->content);
            fprintf(f, ",\"cursor\":\"%d\",\"timestamp\":%lld}", m->id, m->timestamp);
        }
    fputc(']', f);
    fclose(f);
    return json;
}

void _milenor_mailbox_erase_messages(const char *messageId, void *onSuccess, void *onError)
{
    mail **link = &g_mailbox.messages, *m;
    char id[16];

    for (; (m = *link) != NULL; link = &m->next) {
        snprintf(id, sizeof id, "%d", m->id);
        if (messageId != NULL && strcmp(id, messageId) == 0 && strcmp(m->to, current_account()) == 0)
            break;
    }
    if (m == NULL) {
        if (g_mailCb.eraseError != NULL)
            g_mailCb.eraseError(MB_INVALID_PARAMETERS, (int)(intptr_t)onSuccess, (int)(intptr_t)onError);
        return;
    }
    *link = m->next;
    free(m->to);
    free(m->from);
    free(m->content);
    free(m);
    if (g_mailCb.erased != NULL)
        g_mailCb.erased((int)(intptr_t)onSuccess, (int)(intptr_t)onError);
}

static void mailbox_state(int state)
{
    g_mailbox.state = state;
    if (g_mailCb.stateChanged != NULL)
        g_mailCb.stateChanged(state);
}

/* Synchronizing delivers the signed-in account's messages. */
void _milenor_mailbox_sync(void)
{
    char *json = _milenor_mailbox_getMessages();

    mailbox_state(MB_SYNCHRONIZING);
    if (g_mailCb.received != NULL)
        g_mailCb.received(json);
    free(json);
    mailbox_state(MB_SYNCHRONIZED);
}

void _milenor_mailbox_startMonitoring(void)
{
    g_mailbox.monitoring = 1;
}

void _milenor_mailbox_stopMonitoring(void)
{
    g_mailbox.monitoring = 0;
}

/* ---- user ------------------------------------------------------------- */

typedef void (*milenor_user_avatar_ok_cb)(const char *path, int onSuccessPtr, int onErrorPtr);
typedef void (*milenor_user_avatar_err_cb)(int errorcode, const char *message, int onSuccessPtr, int onErrorPtr);

static struct {
    milenor_user_avatar_ok_cb success;
    milenor_user_avatar_err_cb error;
} g_userCb;

void _milenor_user_setCallbacks(milenor_user_avatar_ok_cb successCallback, milenor_user_avatar_err_cb errorCallback)
{
    g_userCb.success = successCallback;
    g_userCb.error = errorCallback;
}

/* No image host is here: an avatar URL that is a local file (a path or file:// URL) answers its path. */
void _milenor_user_get_avatar_image(const char *avatarUrl, void *onSuccessPtr, void *onFailurePtr)
{
    const char *path = avatarUrl != NULL && strncmp(avatarUrl, "file://", 7) == 0 ? avatarUrl + 7 : avatarUrl;
    struct stat info;

    if (path != NULL && stat(path, &info) == 0 && S_ISREG(info.st_mode)) {
        if (g_userCb.success != NULL)
            g_userCb.success(path, (int)(intptr_t)onSuccessPtr, (int)(intptr_t)onFailurePtr);
    } else if (g_userCb.error != NULL) {
        g_userCb.error(1, "The avatar is not a local file and no image host is here.", (int)(intptr_t)onSuccessPtr,
                       (int)(intptr_t)onFailurePtr);
    }
}
