/*
 * Stand-in for the native certificate signing module YuantaCAPIDLL.dll (the customer's certificate
 * store), which 008 calls through YuantaCAPI (src/YuantaCAPI.cs) to sign orders, cancels and the
 * start's check. Mono resolves DllImport("YuantaCAPIDLL.dll") to libYuantaCAPIDLL.so beside the exe.
 * The certificates are those of the web service stand-in, stubs/WebService/data/certs.tsv
 * (id TAB serial TAB signing key; '#' lines are comments), which build.sh copies beside this library.
 *   FSCAPI_Sign finds the certificate from the subject: "SN=<serial>" by its serial, a
 *     "CN=...\nOU=..." form by the id that the CN holds. None found: 5010. Found: 0, and *result
 *     holds hex(HMAC-SHA256(key, the dataLength bytes of data)), upper case, as the web service's
 *     SignatureVerify_Network checks it; FSCAPIMemFree frees it.
 *   FSXCAPISetDisplayMessage / ...Font / FSXCAPI_SetLanguage / FSXCAPISetAppName set up the module's
 *     confirm window; this one selects the certificate itself and shows none, so they do nothing.
 *
 * Build: see build.sh (gcc -shared -fPIC -o libYuantaCAPIDLL.so YuantaCAPI.c -lcrypto).
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <dlfcn.h>
#include <openssl/evp.h>
#include <openssl/hmac.h>

#define CERT_NOT_FOUND 5010

static void keep(char *to, size_t size, const char *from, int length)
{
    size_t n = from == NULL ? 0 : length < 0 ? strlen(from) : (size_t)length;
    if (n >= size) n = size - 1;
    if (n > 0) memcpy(to, from, n);
    to[n] = 0;
}

void FSXCAPISetDisplayMessage(const char *data, int dataLength) { }
void FSXCAPISetDisplayMessageFont(const char *name, int size) { }
int FSXCAPI_SetLanguage(const char *lang, int flags) { return 0; }
void FSXCAPISetAppName(const char *title) { }
void FSCAPIMemFree(void *mem) { free(mem); }

/* Does the certificate (id, serial) answer the subject? */
static int matches(const char *subject, const char *id, const char *serial)
{
    if (strncmp(subject, "SN=", 3) == 0)
        return subject[3] != 0 && strcasecmp(subject + 3, serial) == 0;
    if (strncmp(subject, "CN=", 3) == 0 && id[0] != 0) {
        size_t n = strcspn(subject + 3, "\n");
        char cn[256];
        keep(cn, sizeof cn, subject + 3, (int)n);
        return strstr(cn, id) != NULL;
    }
    return 0;
}

/* The signing key of the certificate that the subject names, from certs.tsv beside this library. */
static int find_key(const char *subject, char *key, size_t size)
{
    Dl_info self;
    char path[4096], line[1024];
    const char *slash;
    FILE *f;
    int found = 0;
    if (subject == NULL || !dladdr((void *)find_key, &self) || self.dli_fname == NULL) return 0;
    slash = strrchr(self.dli_fname, '/');
    snprintf(path, sizeof path, "%.*scerts.tsv", slash ? (int)(slash - self.dli_fname + 1) : 0, self.dli_fname);
    if ((f = fopen(path, "r")) == NULL) return 0;
    while (!found && fgets(line, sizeof line, f)) {
        char *id, *serial, *k, *save;
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '#') continue;
        id = strtok_r(line, "\t", &save);
        serial = strtok_r(NULL, "\t", &save);
        k = strtok_r(NULL, "\t", &save);
        if (id && serial && k && matches(subject, id, serial)) {
            keep(key, size, k, -1);
            found = 1;
        }
    }
    fclose(f);
    return found;
}

int FSCAPI_Sign(const char *data, int dataLength, const char *subject, int flags, int keyUsage, char **result)
{
    char key[512];
    unsigned char md[EVP_MAX_MD_SIZE];
    unsigned int mdLength = 0, i;
    *result = NULL;
    if (!find_key(subject, key, sizeof key)) return CERT_NOT_FOUND;
    if (HMAC(EVP_sha256(), key, (int)strlen(key), (const unsigned char *)data, data ? (size_t)dataLength : 0, md, &mdLength) == NULL)
        return -1;
    *result = malloc(mdLength * 2 + 1);
    for (i = 0; i < mdLength; i++) sprintf(*result + i * 2, "%02X", md[i]);
    return 0;
}
