/* Stand-in for the Milenor SDK's native library: helpers shared by its source files. */
#ifndef MILENOR_STANDIN_H
#define MILENOR_STANDIN_H

/* Copies text into a caller's buffer of bufLength bytes (NUL included). */
void copy_out(char *buf, int bufLength, const char *text);
/* Replaces *slot by a copy of text (NULL stays NULL). */
void keep_string(char **slot, const char *text);
/* Writes "[service] message" to standard output: the stand-in's record of tracked events. */
void say(const char *service, const char *format, ...);
/* 1 while an account is signed in. */
int identity_signed_in(void);

#endif
