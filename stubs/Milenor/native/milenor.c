/* Stand-in for the Milenor SDK's native library (libmilenor), which is not here.
 * It keeps its state in memory for the life of the process and answers as
 * ../shared/DESIGN.md ("The SDK stand-in") and native-contract.md describe. */
#include <limits.h>
#include <stdlib.h>
#include <string.h>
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
