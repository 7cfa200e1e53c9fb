/*
 * Stand-in for the native FIX session library YTCliSocket.dll, which 008 calls through
 * YTCliSocket (OMSHelper.cs) for the foreign order management system (YuantaOMSController).
 * Mono resolves DllImport("YTCliSocket.dll") to libYTCliSocket.so beside the exe. The broker's
 * FIX transport is not in the source; this library carries the FIX bodies (tag=value separated
 * by SOH) to the OMS stand-in stubs/YTCliSocket/OmsServer, one message per line:
 *     <msgtype> TAB <body> LF      in both directions.
 *   fnYTCS_NewConnect / fnYTCS_connect start a session thread that connects to the first
 *     reachable "ip:port" of the list (again 3 s after a drop), logs on by sending
 *     A (98=0|108=heartbeat|553=user|554=password|109=msgid) and hands every message that
 *     arrives to the callback as (type, body, body length, session index); a drop is reported
 *     as type 5. The handle is the session index (1..15), 0 when no session could be made.
 *   fnYTCS_send writes one message (returns the body length, -1 when not connected).
 *   fnYTCS_disconnect ends the session.
 *
 * Build: see build.sh (gcc -shared -fPIC -pthread -o libYTCliSocket.so YTCliSocket.c).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <unistd.h>
#include <pthread.h>
#include <sys/socket.h>
#include <netdb.h>

typedef void (*fnYTCS_FIX_CallBack)(const char *msg_type, const char *msg, int32_t msg_len, int32_t sess_idx);

#define MAXSESS 16

typedef struct {
    int used;
    volatile int stop;
    int fd;
    pthread_mutex_t lock;
    pthread_t thread;
    char list[512];
    int hb;
    char uid[64], pwd[64], msgid[32];
    fnYTCS_FIX_CallBack cb;
} Sess;

static Sess sess[MAXSESS];
static pthread_mutex_t gate = PTHREAD_MUTEX_INITIALIZER;

static int dial(const char *hostport)
{
    char host[256];
    const char *colon = strrchr(hostport, ':');
    struct addrinfo hints, *res, *p;
    int fd = -1;
    if (!colon || colon == hostport) return -1;
    snprintf(host, sizeof(host), "%.*s", (int)(colon - hostport), hostport);
    memset(&hints, 0, sizeof(hints));
    hints.ai_family = AF_UNSPEC;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, colon + 1, &hints, &res) != 0) return -1;
    for (p = res; p; p = p->ai_next) {
        fd = socket(p->ai_family, p->ai_socktype, p->ai_protocol);
        if (fd < 0) continue;
        if (connect(fd, p->ai_addr, p->ai_addrlen) == 0) break;
        close(fd); fd = -1;
    }
    freeaddrinfo(res);
    return fd;
}

static int writemsg(Sess *s, const char *type, const char *body, int len)
{
    int ok = -1;
    pthread_mutex_lock(&s->lock);
    if (s->fd >= 0) {
        if (send(s->fd, type, strlen(type), MSG_NOSIGNAL) >= 0 && send(s->fd, "\t", 1, MSG_NOSIGNAL) >= 0
            && send(s->fd, body, len, MSG_NOSIGNAL) >= 0 && send(s->fd, "\n", 1, MSG_NOSIGNAL) >= 0)
            ok = len;
    }
    pthread_mutex_unlock(&s->lock);
    return ok;
}

static void *run(void *arg)
{
    int idx = (int)(intptr_t)arg;
    Sess *s = &sess[idx];
    char *buf = malloc(1 << 16);
    while (!s->stop) {
        char list[512], *save = NULL, *item;
        int fd = -1;
        strcpy(list, s->list);
        for (item = strtok_r(list, ",", &save); item && fd < 0; item = strtok_r(NULL, ",", &save))
            fd = dial(item);
        if (fd < 0) {
            fprintf(stderr, "YTCliSocket: session %d cannot reach %s\n", idx, s->list);
            sleep(3);
            continue;
        }
        pthread_mutex_lock(&s->lock);
        s->fd = fd;
        pthread_mutex_unlock(&s->lock);
        char logon[256];
        int n = snprintf(logon, sizeof(logon), "98=0\001108=%d\001553=%s\001554=%s\001109=%s", s->hb, s->uid, s->pwd, s->msgid);
        writemsg(s, "A", logon, n);

        char *line = malloc(1 << 16);
        int len = 0;
        for (;;) {
            int k = (int)recv(fd, buf, 1 << 16, 0);
            if (k <= 0) break;
            int i;
            for (i = 0; i < k; i++) {
                if (buf[i] != '\n') { if (len < (1 << 16) - 1) line[len++] = buf[i]; continue; }
                line[len] = 0;
                if (len > 0 && line[len - 1] == '\r') line[--len] = 0;
                char *tab = strchr(line, '\t');
                if (tab) {
                    *tab = 0;
                    s->cb(line, tab + 1, (int32_t)strlen(tab + 1), idx);
                }
                len = 0;
            }
        }
        free(line);
        pthread_mutex_lock(&s->lock);
        close(s->fd);
        s->fd = -1;
        pthread_mutex_unlock(&s->lock);
        if (s->stop) break;
        s->cb("5", "", 0, idx);
        sleep(3);
    }
    free(buf);
    return NULL;
}

static void *start(const char *list, int hb, const char *uid, const char *pwd, const char *msgid, fnYTCS_FIX_CallBack cb)
{
    int i;
    if (!list || !*list || !cb) return NULL;
    pthread_mutex_lock(&gate);
    for (i = 1; i < MAXSESS && sess[i].used; i++) ;
    if (i == MAXSESS) { pthread_mutex_unlock(&gate); return NULL; }
    Sess *s = &sess[i];
    memset(s, 0, sizeof(*s));
    s->used = 1;
    s->fd = -1;
    pthread_mutex_init(&s->lock, NULL);
    pthread_mutex_unlock(&gate);
    snprintf(s->list, sizeof(s->list), "%s", list);
    s->hb = hb;
    snprintf(s->uid, sizeof(s->uid), "%s", uid ? uid : "");
    snprintf(s->pwd, sizeof(s->pwd), "%s", pwd ? pwd : "");
    snprintf(s->msgid, sizeof(s->msgid), "%s", msgid ? msgid : "");
    s->cb = cb;
    pthread_create(&s->thread, NULL, run, (void *)(intptr_t)i);
    return (void *)(intptr_t)i;
}

void *fnYTCS_NewConnect(const char *SvrAddrList, int32_t HeartBeatInt, const char *ClientIP, const char *UID, const char *PWD,
                        const char *MsgID, const char *SessionFileName, fnYTCS_FIX_CallBack FuncAddr)
{
    (void)ClientIP; (void)SessionFileName;
    return start(SvrAddrList, HeartBeatInt, UID, PWD, MsgID, FuncAddr);
}

void *fnYTCS_connect(const char *SvrIP, int32_t SvrPort, int32_t HeartBeatInt, const char *ClientIP, const char *UID, const char *PWD,
                     const char *MsgID, const char *SessionLogFileName, const char *DataLogFileName, const char *WorkDir,
                     fnYTCS_FIX_CallBack FuncAddr)
{
    char list[300];
    (void)ClientIP; (void)SessionLogFileName; (void)DataLogFileName; (void)WorkDir;
    if (!SvrIP) return NULL;
    snprintf(list, sizeof(list), "%s:%d", SvrIP, SvrPort);
    return start(list, HeartBeatInt, UID, PWD, MsgID, FuncAddr);
}

int32_t fnYTCS_send(void *ytcs_obj, const char *send_msg_type, const char *send_msg, int32_t send_msg_len)
{
    int idx = (int)(intptr_t)ytcs_obj;
    if (idx <= 0 || idx >= MAXSESS || !sess[idx].used || !send_msg_type || !send_msg || send_msg_len < 0) return -1;
    return writemsg(&sess[idx], send_msg_type, send_msg, send_msg_len);
}

int32_t fnYTCS_disconnect(void *ytcs_obj)
{
    int idx = (int)(intptr_t)ytcs_obj;
    if (idx <= 0 || idx >= MAXSESS || !sess[idx].used) return -1;
    Sess *s = &sess[idx];
    s->stop = 1;
    pthread_mutex_lock(&s->lock);
    if (s->fd >= 0) shutdown(s->fd, SHUT_RDWR);
    pthread_mutex_unlock(&s->lock);
    pthread_join(s->thread, NULL);
    pthread_mutex_lock(&gate);
    s->used = 0;
    pthread_mutex_unlock(&gate);
    return 0;
}
