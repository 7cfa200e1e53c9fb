/*
 * Stand-in for the native quote/report client library ClntDLibR.dll (and ClntDLibR2.dll, built
 * from the same source with -DCLNTDLIBR2), which 008 calls through ClntLib (ClntDef.cs) and
 * ClntLib2 (ClntLib2.cs). Mono resolves DllImport("ClntDLibR.dll") to libClntDLibR.so beside
 * the exe. The broker's push-server protocol is not in the source, so this library speaks the
 * line protocol of the quote server stand-in stubs/QuoteServer (010_MelvoTra/src/
 * QuoteConnectionImpl.cs describes it) on the address and port given to YesClntConn:
 *
 *   YesClntRun/YesClntRun2 block on the caller's thread and raise the callbacks there:
 *     1 run started, 13 logged in, 15 disconnected (also when a connect or logon fails),
 *     20 message; the message types (YesClntMsgType) are 101 heartbeat (every 5 s while logged
 *     in), 102 level 1, 103 time and sales, 104 best five.
 *   YesClntConn connects and logs on with LOGON|acct|password (the server refuses an empty id).
 *   YesClntMarketRegSym* / Unreg* subscribe / unsubscribe (SUB|nat|symbol); the library keeps
 *     the registrations and sends them again after each logon. They return 0 (applied at once).
 *   Every quote line of a subscribed symbol (Q|S snapshot, Q|T trade) becomes one message per
 *     registered kind; prices are scaled to integers, PrcUnit = 10 + decimal places.
 *   The records are read with *GetFirst / *GetNext into the caller's structs, whose layouts are
 *     those of ServiceIF.cs / tmpYesClntSymBestV2.cs / tmpYesClntSymTS.cs / YesClntTrd.cs (the
 *     native part of YesClntOrd / YesClntTrd only: the managed-only fields after it are left as
 *     the caller passed them).
 *   Order and trade reports: YesClntReportRegBrnAcct keeps the accounts and sends REG|exch|branch|
 *     account|lastSeqNo for each (again after each logon, from the last report it passed on). The
 *     quote server stand-in carries the reports of the order server stand-in (its header gives the
 *     O| and D| lines); each line becomes one message 301 (order report, YesClntOrd) or 302 (trade
 *     report, YesClntTrd): side 49/50, time in force 48 ROD / 51 IOC / 52 FOK / 57 quote, order
 *     type 49 market / 50 limit, order kind 65 new / 66 close / 72 day trade / 75 quote / 77 auto,
 *     trade kind 68 futures / 69 options (trade ledger 100 / 101), update flag 49 new, 50 quantity
 *     lowered, 51 cancelled, 53 change refused, 54 cancel refused, 55 price changed; the trade's
 *     ExecId is the order server's execution number; prices carry at least three decimal places
 *     (PrcUnit 13 and up: ThreadCallBack.BPrice reads a trade's Prc as thousandths).
 *
 * Build: see build.sh (gcc -shared -fPIC -pthread -o libClntDLibR.so ClntDLibR.c).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <math.h>
#include <time.h>
#include <unistd.h>
#include <pthread.h>
#include <sys/socket.h>
#include <sys/select.h>
#include <sys/time.h>
#include <netinet/in.h>
#include <arpa/inet.h>
#include <netdb.h>

typedef struct { int32_t Nat; char Sym[16]; int32_t SeqNo; } YesClntSym;
typedef struct { int32_t Exch; char Code[5]; char Acct[8]; int32_t LastSeqNo; } YesClntBrnAcct;
typedef struct { int32_t Mask, Prc, Sz; } YesClntBest;

typedef struct {
    int32_t VerSize; YesClntSym Sym; int32_t Mask; uint8_t PrcUnit; char Date[7]; char Time[7];
    int32_t RefPrc, TopPrc, BtmPrc, Prc, Sz, Vol, BidPrc, BidSz, AskPrc, AskSz, OpenPrc, HighPrc,
        LowPrc, AvgPrc, OpenIntr, TodaySettPrc, TodayOpenIntr, YestPrc, YestVol, TopPrc2, BtmPrc2,
        TopPrc3, BtmPrc3, LmtStage, Status, CumAmount, CumVolume, Mask2, NomiPrc;
    char StatusTime[7]; char RestartTime[7];
    int32_t SimuBidPrice, SimuBidSize, SimuAskPrice, SimuAskSize;
    int64_t NewCumAmount;
    int32_t PreOpenPrice, PreOpenSize, PreOpenBidPrice, PreOpenBidSize, PreOpenAskPrice, PreOpenAskSize;
} YesClntSymL1;

typedef struct {
    int32_t VerSize; YesClntSym Sym; int32_t Mask; char PrcUnit; char Date[7]; char Time[7];
    int32_t RefPrc;
    int32_t BidCnt; YesClntBest Bid[10];
    int32_t AskCnt; YesClntBest Ask[10];
    int32_t PreOpenBidCnt; YesClntBest PreOpenBid[5];
    int32_t PreOpenAskCnt; YesClntBest PreOpenAsk[5];
} tmpYesClntSymBestV2;

typedef struct { int32_t Mask; char Time[7]; int32_t SeqNo, BidPrc, AskPrc, Prc, Sz, Vol; } YesClntTS;
typedef struct {
    YesClntSym Sym; int32_t Mask; uint8_t PrcUnit; char Date[7]; int32_t RefPrc; int32_t TSCnt;
    YesClntTS TS[10];
} tmpYesClntSymTS;

/* report records (ServiceIF.cs YesClntOrd, YesClntTrd.cs): the native part, up to MilliSec */
typedef struct {
    int32_t VerSize; YesClntBrnAcct BrnAcct; char SubAccount[11]; int32_t Mask; char OrdId[65];
    char SalesId[8]; char Sym[22]; char Date[7]; char Time[7];
    uint8_t Side, TmInForce, OrdType, OrdKind, TrdKind, UpdtFlag, OrderSrc;
    char OrderChan2[16]; uint8_t UpdtTimes, PrcUnit; char TraderId[8]; char OrderSrc2[16];
    char UserData[33]; char Title[31]; char ExchOrdId[32]; char RealAccount[21];
    int32_t Prc, OrdQty, BefQty, AftQty, SeqNo, VolumeUnit; uint8_t OrderFlag, TradeSess; int32_t MilliSec;
} YesClntOrd;

typedef struct {
    int32_t VerSize; YesClntBrnAcct BrnAcct; int32_t Mask; char OrdId[65]; char SalesId[8];
    char Sym[22]; char Time[7]; char ExecId[17];
    uint8_t ExecIdIdx, Side, OrdType, OrdKind, TrdKind, ExecDest, PrcUnit;
    char UserData[33]; int32_t Prc, Sz, SeqNo, MilliSec;
} YesClntTrd;

typedef void (*YesClntCallBackFunc)(int32_t connId, int32_t cbType, void *cbData, int32_t cbDataLen);

/* callback and message codes (ClntDef.cs) */
enum { CbTypeRun = 1, CbTypeLogin = 13, CbTypeDisced = 15, CbTypeMessage = 20 };
enum { MsgTypeHBeat = 101, MsgTypeL1Info = 102, MsgTypeTSTick = 103, MsgTypeBestQt = 104, MsgTypeOrdReport = 301, MsgTypeTrdReport = 302 };
/* YesClntOrd mask bits (ServiceIF.cs) */
#define ORD_ORDID 1
#define ORD_SYM 2
#define ORD_DATE 4
#define ORD_TIME 8
#define ORD_SIDE 16
#define ORD_TIF 32
#define ORD_ORDTYPE 64
#define ORD_ORDKIND 128
#define ORD_TRDKIND 256
#define ORD_UPDTFLAG 512
#define ORD_SALESID 2048
#define ORD_PRCUNIT 4096
#define ORD_PRC 8192
#define ORD_ORDQTY 65536
#define ORD_BEFQTY 131072
#define ORD_AFTQTY 262144
#define ORD_MILLISEC 524288
#define ORD_SEQNO 1048576
/* mask bits (ServiceIF.cs) */
#define L1_PRCUNIT 2
#define L1_DATE 4
#define L1_TIME 8
#define L1_REF 16
#define L1_TOP 32
#define L1_BTM 64
#define L1_PRC 256
#define L1_SZ 512
#define L1_VOL 1024
#define L1_BIDPRC 4096
#define L1_BIDSZ 8192
#define L1_ASKPRC 16384
#define L1_ASKSZ 32768
#define L1_OPEN 65536
#define L1_HIGH 131072
#define L1_LOW 262144
#define BEST_BIDCNT 256
#define BEST_ASKCNT 512
#define BEST_LVL_PRC 65536
#define BEST_LVL_SZ 131072
#define TS_TSCNT 256
#define TSE_TIME 65536
#define TSE_SEQNO 131072
#define TSE_BIDPRC 1048576
#define TSE_ASKPRC 2097152
#define TSE_PRC 16777216
#define TSE_SZ 33554432
#define TSE_VOL 67108864

#define MAXCONN 64
#define MAXSYM 2048
#define KIND_L1 1
#define KIND_BEST 2
#define KIND_TS 4

typedef struct { char sym[32]; int nat; int kinds; int seq; } Sub;
typedef struct { YesClntBrnAcct ba; int32_t last; } Acct;

typedef struct {
    int used;
    pthread_mutex_t lock;
    YesClntCallBackFunc cb;
    volatile int quit;
    int want;              /* a connect was asked for */
    int fd;                /* -1 when not connected */
    int logged;
    char addr[128]; int port; char acct[64]; char pswd[64];
    Sub subs[MAXSYM]; int nsubs;
    Acct accts[256]; int naccts;
    char in[65536]; int inlen;
    time_t lastHbeat;
} Conn;

static Conn conns[MAXCONN];
static pthread_mutex_t gate = PTHREAD_MUTEX_INITIALIZER;

/* one message handed to the callback: its type and one record */
typedef struct {
    int32_t type;
    union { YesClntSymL1 l1; tmpYesClntSymBestV2 best; tmpYesClntSymTS ts; YesClntOrd ord; YesClntTrd trd; } rec;
} Msg;

/* records left for *GetNext of this thread (each message carries one record) */
static __thread int left;

static Conn *get(int id)
{
    if (id < 0 || id >= MAXCONN) return NULL;
    pthread_mutex_lock(&gate);
    Conn *c = &conns[id];
    if (!c->used) {
        memset(c, 0, sizeof(*c));
        pthread_mutex_init(&c->lock, NULL);
        c->fd = -1;
        c->used = 1;
    }
    pthread_mutex_unlock(&gate);
    return c;
}

static void sendline(Conn *c, const char *line)
{
    pthread_mutex_lock(&c->lock);
    if (c->fd >= 0 && c->logged) {
        size_t n = strlen(line);
        if (send(c->fd, line, n, MSG_NOSIGNAL) < 0 || send(c->fd, "\n", 1, MSG_NOSIGNAL) < 0) { /* reader sees the drop */ }
    }
    pthread_mutex_unlock(&c->lock);
}

static void disconnect(Conn *c, int id)
{
    pthread_mutex_lock(&c->lock);
    int had = c->fd >= 0;
    if (had) close(c->fd);
    c->fd = -1; c->logged = 0; c->inlen = 0;
    pthread_mutex_unlock(&c->lock);
    if (had && c->cb) c->cb(id, CbTypeDisced, NULL, 0);
}

static int dial(const char *addr, int port)
{
    struct addrinfo hints, *res, *p;
    char ports[16];
    int fd = -1;
    memset(&hints, 0, sizeof(hints));
    hints.ai_family = AF_UNSPEC;
    hints.ai_socktype = SOCK_STREAM;
    snprintf(ports, sizeof(ports), "%d", port);
    if (getaddrinfo(addr, ports, &hints, &res) != 0) return -1;
    for (p = res; p; p = p->ai_next) {
        fd = socket(p->ai_family, p->ai_socktype, p->ai_protocol);
        if (fd < 0) continue;
        if (connect(fd, p->ai_addr, p->ai_addrlen) == 0) break;
        close(fd); fd = -1;
    }
    freeaddrinfo(res);
    return fd;
}

/* ---- quote lines to records ---- */

static int places(const char *s)
{
    const char *dot = strchr(s, '.');
    if (!dot) return 0;
    int n = (int)strlen(dot + 1);
    while (n > 0 && dot[n] == '0') n--;
    return n;
}

static int32_t scaled(const char *s, int d)
{
    if (!s || !*s) return 0;
    return (int32_t)llround(atof(s) * pow(10, d));
}

static int split(char *s, char sep, char **out, int max)
{
    int n = 0;
    out[n++] = s;
    for (; *s && n < max; s++)
        if (*s == sep) { *s = 0; out[n++] = s + 1; }
    return n;
}

static void hhmmss(const char *t, char *out)
{
    /* "HH:mm:ss.fff" -> "HHmmss" */
    int k = 0;
    for (; *t && k < 6; t++) if (*t >= '0' && *t <= '9') out[k++] = *t;
    out[k] = 0;
}

static void today(char *out)
{
    time_t now = time(NULL);
    struct tm tm;
    localtime_r(&now, &tm);
    strftime(out, 7, "%y%m%d", &tm);
}

static Sub *findsub(Conn *c, const char *sym)
{
    int i;
    for (i = 0; i < c->nsubs; i++) if (strcmp(c->subs[i].sym, sym) == 0) return &c->subs[i];
    return NULL;
}

static void quote(Conn *c, int id, char *line)
{
    char *f[20];
    char *bids[10], *bidq[10], *asks[10], *askq[10];
    int n = split(line, '|', f, 20), i, d = 0, nb = 0, nbq = 0, na = 0, naq = 0;
    if (n < 18 || strcmp(f[1], "I") == 0) return;
    Sub *s;
    pthread_mutex_lock(&c->lock);
    s = findsub(c, f[3]);
    int kinds = s ? s->kinds : 0, nat = s ? s->nat : 0, seq = s ? ++s->seq : 0;
    pthread_mutex_unlock(&c->lock);
    if (!kinds) return;

    if (*f[14]) nb = split(f[14], ';', bids, 10);
    if (*f[15]) nbq = split(f[15], ';', bidq, 10);
    if (*f[16]) na = split(f[16], ';', asks, 10);
    if (*f[17]) naq = split(f[17], ';', askq, 10);
    for (i = 5; i <= 13; i++) if (i != 6 && i != 7) { int p = places(f[i]); if (p > d) d = p; }
    for (i = 0; i < nb; i++) { int p = places(bids[i]); if (p > d) d = p; }
    for (i = 0; i < na; i++) { int p = places(asks[i]); if (p > d) d = p; }
    if (d > 8) d = 8;

    YesClntSym sym;
    memset(&sym, 0, sizeof(sym));
    sym.Nat = nat;
    strncpy(sym.Sym, f[3], sizeof(sym.Sym) - 1);
    char tm[8], dt[8];
    hhmmss(f[4], tm);
    today(dt);
    Msg m;

    if (kinds & KIND_L1) {
        YesClntSymL1 *r = &m.rec.l1;
        memset(&m, 0, sizeof(m));
        m.type = MsgTypeL1Info;
        r->VerSize = sizeof(*r);
        r->Sym = sym;
        r->PrcUnit = (uint8_t)(10 + d);
        strcpy(r->Date, dt);
        strcpy(r->Time, tm);
        r->Mask = L1_PRCUNIT | L1_DATE | L1_TIME;
        if (*f[5]) { r->Prc = scaled(f[5], d); r->Sz = atoi(f[6]); r->Vol = atoi(f[7]); r->Mask |= L1_PRC | L1_SZ | L1_VOL; }
        if (*f[8]) { r->OpenPrc = scaled(f[8], d); r->Mask |= L1_OPEN; }
        if (*f[9]) { r->HighPrc = scaled(f[9], d); r->Mask |= L1_HIGH; }
        if (*f[10]) { r->LowPrc = scaled(f[10], d); r->Mask |= L1_LOW; }
        if (*f[11]) { r->RefPrc = scaled(f[11], d); r->Mask |= L1_REF; }
        if (*f[12]) { r->TopPrc = scaled(f[12], d); r->Mask |= L1_TOP; }
        if (*f[13]) { r->BtmPrc = scaled(f[13], d); r->Mask |= L1_BTM; }
        if (nb > 0) { r->BidPrc = scaled(bids[0], d); r->Mask |= L1_BIDPRC; }
        if (nbq > 0) { r->BidSz = atoi(bidq[0]); r->Mask |= L1_BIDSZ; }
        if (na > 0) { r->AskPrc = scaled(asks[0], d); r->Mask |= L1_ASKPRC; }
        if (naq > 0) { r->AskSz = atoi(askq[0]); r->Mask |= L1_ASKSZ; }
        r->CumVolume = r->Vol;
        c->cb(id, CbTypeMessage, &m, sizeof(m));
    }
    if ((kinds & KIND_BEST) && (nb > 0 || na > 0)) {
        tmpYesClntSymBestV2 *r = &m.rec.best;
        memset(&m, 0, sizeof(m));
        m.type = MsgTypeBestQt;
        r->VerSize = sizeof(*r);
        r->Sym = sym;
        r->PrcUnit = (char)(10 + d);
        strcpy(r->Date, dt);
        strcpy(r->Time, tm);
        r->Mask = L1_PRCUNIT | L1_DATE | L1_TIME | BEST_BIDCNT | BEST_ASKCNT;
        if (*f[11]) { r->RefPrc = scaled(f[11], d); r->Mask |= L1_REF; }
        r->BidCnt = nb;
        for (i = 0; i < nb; i++) { r->Bid[i].Mask = BEST_LVL_PRC | BEST_LVL_SZ; r->Bid[i].Prc = scaled(bids[i], d); r->Bid[i].Sz = i < nbq ? atoi(bidq[i]) : 0; }
        r->AskCnt = na;
        for (i = 0; i < na; i++) { r->Ask[i].Mask = BEST_LVL_PRC | BEST_LVL_SZ; r->Ask[i].Prc = scaled(asks[i], d); r->Ask[i].Sz = i < naq ? atoi(askq[i]) : 0; }
        c->cb(id, CbTypeMessage, &m, sizeof(m));
    }
    if ((kinds & KIND_TS) && strcmp(f[1], "T") == 0 && *f[5]) {
        tmpYesClntSymTS *r = &m.rec.ts;
        memset(&m, 0, sizeof(m));
        m.type = MsgTypeTSTick;
        r->Sym = sym;
        r->PrcUnit = (uint8_t)(10 + d);
        strcpy(r->Date, dt);
        r->Mask = L1_PRCUNIT | L1_DATE | TS_TSCNT;
        if (*f[11]) { r->RefPrc = scaled(f[11], d); r->Mask |= L1_REF; }
        r->TSCnt = 1;
        r->TS[0].Mask = TSE_TIME | TSE_SEQNO | TSE_PRC | TSE_SZ | TSE_VOL;
        strcpy(r->TS[0].Time, tm);
        r->TS[0].SeqNo = seq;
        r->TS[0].Prc = scaled(f[5], d);
        r->TS[0].Sz = atoi(f[6]);
        r->TS[0].Vol = atoi(f[7]);
        if (nb > 0) { r->TS[0].BidPrc = scaled(bids[0], d); r->TS[0].Mask |= TSE_BIDPRC; }
        if (na > 0) { r->TS[0].AskPrc = scaled(asks[0], d); r->TS[0].Mask |= TSE_ASKPRC; }
        c->cb(id, CbTypeMessage, &m, sizeof(m));
    }
}

/* ---- report lines to records ---- */

static void copyfld(char *dst, size_t size, const char *src)
{
    strncpy(dst, src, size - 1);
    dst[size - 1] = 0;
}

static uint8_t sidecode(const char *s) { return strcmp(s, "S") == 0 ? 50 : 49; }
static uint8_t typecode(const char *s) { return strcmp(s, "LMT") == 0 ? 50 : 49; }

static uint8_t kindcode(const char *pe)
{
    switch (atoi(pe)) {
    case 1: return 66;
    case 2: return 72;
    case 3: return 75;
    case 4: return 77;
    default: return 65;
    }
}

static uint8_t tifcode(const char *tif, const char *pe)
{
    if (atoi(pe) == 3 || strcmp(tif, "QWR") == 0) return 57;
    if (strcmp(tif, "IOC") == 0) return 51;
    if (strcmp(tif, "FOK") == 0) return 52;
    return 48;
}

static Acct *findacct(Conn *c, const char *acct)
{
    int i;
    for (i = 0; i < c->naccts; i++) if (strncmp(c->accts[i].ba.Acct, acct, sizeof(c->accts[i].ba.Acct)) == 0) return &c->accts[i];
    return NULL;
}

/* decimal places of a report price: at least 3, at most 8 */
static int repplaces(const char *s)
{
    int d = places(s);
    return d < 3 ? 3 : d > 8 ? 8 : d;
}

/* "HHmmssfff" -> Time "HHmmss", milliseconds */
static int reptime(const char *t, char *out)
{
    hhmmss(t, out);
    return strlen(t) >= 9 ? atoi(t + 6) : 0;
}

/* O|seq|account|orderNo|event|side|symbol|market|type|tif|pe|time|price|qty|befQty|aftQty|ae
   D|seq|account|orderNo|side|symbol|market|type|pe|time|execId|price|qty|ae */
static void report(Conn *c, int id, char *line)
{
    char *f[20];
    int n = split(line, '|', f, 20);
    Msg m;
    Acct *a;
    YesClntBrnAcct ba;
    int isOrd = line[0] == 'O';
    if (n < (isOrd ? 17 : 14)) return;
    pthread_mutex_lock(&c->lock);
    a = findacct(c, f[2]);
    if (a) { ba = a->ba; ba.LastSeqNo = atoi(f[1]); if (ba.LastSeqNo > a->last) a->last = ba.LastSeqNo; }
    pthread_mutex_unlock(&c->lock);
    if (!a) return;
    memset(&m, 0, sizeof(m));
    if (isOrd) {
        YesClntOrd *r = &m.rec.ord;
        const char *ev = f[4];
        int d = repplaces(f[12]);
        m.type = MsgTypeOrdReport;
        r->VerSize = sizeof(*r);
        r->BrnAcct = ba;
        copyfld(r->OrdId, sizeof(r->OrdId), f[3]);
        copyfld(r->SalesId, sizeof(r->SalesId), f[16]);
        copyfld(r->Sym, sizeof(r->Sym), f[6]);
        today(r->Date);
        r->MilliSec = reptime(f[11], r->Time);
        r->Side = sidecode(f[5]);
        r->TmInForce = tifcode(f[9], f[10]);
        r->OrdType = typecode(f[8]);
        r->OrdKind = kindcode(f[10]);
        r->TrdKind = strcmp(f[7], "O") == 0 ? 69 : 68;
        r->UpdtFlag = *ev == 'N' ? 49 : *ev == 'Q' ? 50 : *ev == 'C' ? 51 : *ev == 'Y' ? 53 : *ev == 'Z' ? 54 : 55;
        r->PrcUnit = (uint8_t)(10 + d);
        r->Prc = scaled(f[12], d);
        r->OrdQty = atoi(f[13]);
        r->BefQty = atoi(f[14]);
        r->AftQty = atoi(f[15]);
        r->SeqNo = atoi(f[1]);
        r->Mask = ORD_ORDID | ORD_SYM | ORD_DATE | ORD_TIME | ORD_SIDE | ORD_TIF | ORD_ORDTYPE | ORD_ORDKIND | ORD_TRDKIND
            | ORD_UPDTFLAG | ORD_SALESID | ORD_PRCUNIT | ORD_PRC | ORD_ORDQTY | ORD_BEFQTY | ORD_AFTQTY | ORD_MILLISEC | ORD_SEQNO;
    } else {
        YesClntTrd *r = &m.rec.trd;
        int d = repplaces(f[11]);
        m.type = MsgTypeTrdReport;
        r->VerSize = sizeof(*r);
        r->BrnAcct = ba;
        copyfld(r->OrdId, sizeof(r->OrdId), f[3]);
        copyfld(r->SalesId, sizeof(r->SalesId), f[13]);
        copyfld(r->Sym, sizeof(r->Sym), f[5]);
        r->MilliSec = reptime(f[9], r->Time);
        copyfld(r->ExecId, sizeof(r->ExecId), f[10]);
        r->Side = sidecode(f[4]);
        r->OrdType = typecode(f[7]);
        r->OrdKind = kindcode(f[8]);
        r->TrdKind = strcmp(f[6], "O") == 0 ? 101 : 100;
        r->PrcUnit = (uint8_t)(10 + d);
        r->Prc = scaled(f[11], d);
        r->Sz = atoi(f[12]);
        r->SeqNo = atoi(f[1]);
        r->Mask = ORD_ORDID | ORD_SYM | ORD_TIME | ORD_SIDE | ORD_ORDTYPE | ORD_ORDKIND | ORD_TRDKIND | ORD_SALESID | ORD_PRCUNIT | ORD_PRC | ORD_SEQNO;
    }
    c->cb(id, CbTypeMessage, &m, sizeof(m));
}

static void regline(Conn *c, Acct *a)
{
    char line[96], code[8], acct[16];
    memset(code, 0, sizeof(code)); memcpy(code, a->ba.Code, sizeof(a->ba.Code));
    memset(acct, 0, sizeof(acct)); memcpy(acct, a->ba.Acct, sizeof(a->ba.Acct));
    snprintf(line, sizeof(line), "REG|%d|%s|%s|%d", a->ba.Exch, code, acct, a->last);
    sendline(c, line);
}

static void resubscribe(Conn *c)
{
    char line[96];
    int i;
    for (i = 0; i < c->nsubs; i++) {
        if (!c->subs[i].kinds) continue;
        snprintf(line, sizeof(line), "SUB|%d|%s", c->subs[i].nat, c->subs[i].sym);
        sendline(c, line);
    }
    for (i = 0; i < c->naccts; i++) regline(c, &c->accts[i]);
}

static void handle(Conn *c, int id, char *line)
{
    if (strncmp(line, "L|", 2) == 0) {
        if (line[2] == '1') {
            pthread_mutex_lock(&c->lock);
            c->logged = 1;
            c->lastHbeat = time(NULL);
            pthread_mutex_unlock(&c->lock);
            c->cb(id, CbTypeLogin, NULL, 0);
            resubscribe(c);
        } else {
            fprintf(stderr, "ClntDLibR: logon of conn %d refused: %s\n", id, line);
            disconnect(c, id);
        }
    } else if (strncmp(line, "Q|", 2) == 0) {
        quote(c, id, line);
    } else if (strncmp(line, "O|", 2) == 0 || strncmp(line, "D|", 2) == 0) {
        report(c, id, line);
    } else if (strncmp(line, "R|", 2) == 0) {
        fprintf(stderr, "ClntDLibR: conn %d: %s\n", id, line);
    }
}

static int run(int id, YesClntCallBackFunc cb)
{
    Conn *c = get(id);
    if (!c) return -1;
    c->cb = cb;
    c->quit = 0;
    cb(id, CbTypeRun, NULL, 0);
    while (!c->quit) {
        if (c->fd < 0) {
            if (!c->want) { usleep(50000); continue; }
            pthread_mutex_lock(&c->lock);
            c->want = 0;
            char addr[128], acct[64], pswd[64];
            int port = c->port;
            strcpy(addr, c->addr); strcpy(acct, c->acct); strcpy(pswd, c->pswd);
            pthread_mutex_unlock(&c->lock);
            int fd = dial(addr, port);
            if (fd < 0) {
                fprintf(stderr, "ClntDLibR: conn %d cannot reach %s:%d\n", id, addr, port);
                cb(id, CbTypeDisced, NULL, 0);
                continue;
            }
            pthread_mutex_lock(&c->lock);
            c->fd = fd; c->inlen = 0; c->logged = 0;
            pthread_mutex_unlock(&c->lock);
            char line[160];
            snprintf(line, sizeof(line), "LOGON|%s|%s\n", acct, pswd);
            send(fd, line, strlen(line), MSG_NOSIGNAL);
            continue;
        }
        fd_set rd;
        struct timeval tv = { 0, 200000 };
        FD_ZERO(&rd);
        FD_SET(c->fd, &rd);
        int r = select(c->fd + 1, &rd, NULL, NULL, &tv);
        if (r > 0) {
            int k = (int)recv(c->fd, c->in + c->inlen, sizeof(c->in) - 1 - c->inlen, 0);
            if (k <= 0) { disconnect(c, id); continue; }
            c->inlen += k;
            c->in[c->inlen] = 0;
            char *start = c->in, *nl;
            while ((nl = strchr(start, '\n')) != NULL) {
                *nl = 0;
                if (nl > start && nl[-1] == '\r') nl[-1] = 0;
                handle(c, id, start);
                start = nl + 1;
                if (c->fd < 0) break;
            }
            if (c->fd < 0) continue;
            c->inlen = (int)(c->in + c->inlen - start);
            memmove(c->in, start, c->inlen);
        }
        if (c->logged && time(NULL) - c->lastHbeat >= 5) {
            Msg m;
            memset(&m, 0, sizeof(m));
            m.type = MsgTypeHBeat;
            c->lastHbeat = time(NULL);
            cb(id, CbTypeMessage, &m, sizeof(int32_t));
        }
    }
    disconnect(c, id);
    return 0;
}

static int reg(int id, int cnt, YesClntSym *lst, int kind, int on)
{
    Conn *c = get(id);
    int i;
    if (!c) return -15;
    if (cnt < 0 || (cnt > 0 && !lst)) return -2;
    for (i = 0; i < cnt; i++) {
        char sym[32], line[96];
        memset(sym, 0, sizeof(sym));
        memcpy(sym, lst[i].Sym, sizeof(lst[i].Sym));
        if (!sym[0]) continue;
        pthread_mutex_lock(&c->lock);
        Sub *s = findsub(c, sym);
        if (!s && on && c->nsubs < MAXSYM) {
            s = &c->subs[c->nsubs++];
            memset(s, 0, sizeof(*s));
            strcpy(s->sym, sym);
        }
        int before = s ? s->kinds : 0;
        if (s) {
            if (on) { s->kinds |= kind; s->nat = lst[i].Nat; }
            else s->kinds &= ~kind;
        }
        int after = s ? s->kinds : 0;
        pthread_mutex_unlock(&c->lock);
        if (!before && after) { snprintf(line, sizeof(line), "SUB|%d|%s", lst[i].Nat, sym); sendline(c, line); }
        else if (before && !after) { snprintf(line, sizeof(line), "UNSUB|%d|%s", lst[i].Nat, sym); sendline(c, line); }
    }
    return 0;
}

/* ---- exports ---- */

void YesClntSetIsVerFromString(int32_t isVerFromString) { (void)isVerFromString; }

int32_t YesClntInit(int32_t connCnt) { return connCnt > 0 && connCnt <= MAXCONN ? 0 : -1; }

#ifdef CLNTDLIBR2
void YesClntLogSettings(const char *logMainFname, int32_t logFnameDate, int32_t logUseConnId, int32_t logFiltLevel, int32_t logIsAppend)
{
    (void)logMainFname; (void)logFnameDate; (void)logUseConnId; (void)logFiltLevel; (void)logIsAppend;
}
#endif

int32_t YesClntRun(int32_t connId, YesClntCallBackFunc cbFunc) { return run(connId, cbFunc); }

#ifndef CLNTDLIBR2
int32_t YesClntRun2(int32_t connId, const char *userAgent, const char *proxyIpAddr, int32_t proxyPortNo, YesClntCallBackFunc cbFunc)
{
    (void)userAgent; (void)proxyIpAddr; (void)proxyPortNo;
    return run(connId, cbFunc);
}
#endif

int32_t YesClntQuit(int32_t connId, int32_t isSync)
{
    Conn *c = get(connId);
    (void)isSync;
    if (!c) return -15;
    c->quit = 1;
    return 0;
}

void YesClntLogReport(int32_t connId) { (void)connId; }
void YesClntLogLevel(int32_t connId, int32_t logLevel) { (void)connId; (void)logLevel; }

int32_t YesClntConn(int32_t connId, const char *addr, int32_t port, int32_t tmout, const char *acct, const char *pswd, int32_t hbeatIntv)
{
    Conn *c = get(connId);
    (void)tmout; (void)hbeatIntv;
    if (!c) return -15;
    if (!addr || !*addr) return -2;
    pthread_mutex_lock(&c->lock);
    snprintf(c->addr, sizeof(c->addr), "%s", addr);
    c->port = port;
    snprintf(c->acct, sizeof(c->acct), "%s", acct ? acct : "");
    snprintf(c->pswd, sizeof(c->pswd), "%s", pswd ? pswd : "");
    int busy = c->fd >= 0;
    if (!busy) c->want = 1;
    pthread_mutex_unlock(&c->lock);
    return busy ? -16 : 0;
}

int32_t YesClntDisc(int32_t connId, int32_t cmdId)
{
    Conn *c = get(connId);
    (void)cmdId;
    if (!c) return -15;
    pthread_mutex_lock(&c->lock);
    if (c->fd >= 0) shutdown(c->fd, SHUT_RDWR);
    pthread_mutex_unlock(&c->lock);
    return 0;
}

int32_t YesClntMarketRegSymL1(int32_t connId, int32_t symCnt, YesClntSym *symLst, int32_t cmdId) { (void)cmdId; return reg(connId, symCnt, symLst, KIND_L1, 1); }
int32_t YesClntMarketUnregSymL1(int32_t connId, int32_t symCnt, YesClntSym *symLst, int32_t cmdId) { (void)cmdId; return reg(connId, symCnt, symLst, KIND_L1, 0); }
int32_t YesClntMarketRegSymBest(int32_t connId, int32_t symCnt, YesClntSym *symLst, int32_t cmdId) { (void)cmdId; return reg(connId, symCnt, symLst, KIND_BEST, 1); }
int32_t YesClntMarketUnregSymBest(int32_t connId, int32_t symCnt, YesClntSym *symLst, int32_t cmdId) { (void)cmdId; return reg(connId, symCnt, symLst, KIND_BEST, 0); }
int32_t YesClntMarketRegSymTS(int32_t connId, int32_t symCnt, YesClntSym *symLst, int32_t cmdId) { (void)cmdId; return reg(connId, symCnt, symLst, KIND_TS, 1); }
int32_t YesClntMarketUnregSymTS(int32_t connId, int32_t symCnt, YesClntSym *symLst, int32_t cmdId) { (void)cmdId; return reg(connId, symCnt, symLst, KIND_TS, 0); }

int32_t YesClntReportRegBrnAcct(int32_t connId, int32_t actCnt, YesClntBrnAcct *actLst, int32_t cmdId)
{
    Conn *c = get(connId);
    int i;
    (void)cmdId;
    if (!c) return -15;
    if (actCnt < 0 || (actCnt > 0 && !actLst)) return -2;
    for (i = 0; i < actCnt; i++) {
        char acct[16];
        memset(acct, 0, sizeof(acct));
        memcpy(acct, actLst[i].Acct, sizeof(actLst[i].Acct));
        pthread_mutex_lock(&c->lock);
        Acct *a = findacct(c, acct);
        if (!a && c->naccts < 256) a = &c->accts[c->naccts++];
        if (a) { a->ba = actLst[i]; a->last = actLst[i].LastSeqNo; }
        pthread_mutex_unlock(&c->lock);
        if (a) regline(c, a);
    }
    return 0;
}

int32_t YesClntMsgType(void *msg) { return msg ? ((Msg *)msg)->type : -1; }

static int first(void *msg, int32_t len, int type, void *out, size_t size)
{
    if (!msg || !out || len < (int32_t)sizeof(int32_t) || ((Msg *)msg)->type != type) { left = 0; return 0; }
    memcpy(out, &((Msg *)msg)->rec, size);
    left = 0;
    return 1;
}

/* report records keep the caller's VerSize */
static int firstrep(void *msg, int32_t len, int type, void *out, size_t size)
{
    int32_t ver;
    if (!out) return 0;
    ver = *(int32_t *)out;
    if (!first(msg, len, type, out, size)) return 0;
    *(int32_t *)out = ver;
    return 1;
}

static int next(void) { if (left > 0) { left--; return 1; } return 0; }

int32_t YesClntSymL1GetFirst(void *msg, int32_t msgLen, YesClntSymL1 *p) { return first(msg, msgLen, MsgTypeL1Info, p, sizeof(*p)); }
int32_t YesClntSymL1GetNext(YesClntSymL1 *p) { (void)p; return next(); }
int32_t YesClntSymL1V2GetFirst(void *msg, int32_t msgLen, YesClntSymL1 *p) { return first(msg, msgLen, MsgTypeL1Info, p, sizeof(*p)); }
int32_t YesClntSymL1V2GetNext(YesClntSymL1 *p) { (void)p; return next(); }
int32_t YesClntSymBestV2GetFirst(void *msg, int32_t msgLen, tmpYesClntSymBestV2 *p) { return first(msg, msgLen, MsgTypeBestQt, p, sizeof(*p)); }
int32_t YesClntSymBestV2GetNext(tmpYesClntSymBestV2 *p) { (void)p; return next(); }
int32_t YesClntSymTSGetFirst(void *msg, int32_t msgLen, tmpYesClntSymTS *p) { return first(msg, msgLen, MsgTypeTSTick, p, sizeof(*p)); }
int32_t YesClntSymTSGetNext(tmpYesClntSymTS *p) { (void)p; return next(); }

/* Order (301) and trade (302) report messages: one record each. */
int32_t YesClntOrdGetFirst(void *msg, int32_t msgLen, YesClntOrd *p) { return firstrep(msg, msgLen, MsgTypeOrdReport, p, sizeof(*p)); }
int32_t YesClntOrdV2GetFirst(void *msg, int32_t msgLen, YesClntOrd *p) { return firstrep(msg, msgLen, MsgTypeOrdReport, p, sizeof(*p)); }
int32_t YesClntOrdGetNext(void *p) { (void)p; return next(); }
int32_t YesClntOrdV2GetNext(void *p) { (void)p; return next(); }
int32_t YesClntTrdGetFirst(void *msg, int32_t msgLen, YesClntTrd *p) { return firstrep(msg, msgLen, MsgTypeTrdReport, p, sizeof(*p)); }
int32_t YesClntTrdV2GetFirst(void *msg, int32_t msgLen, YesClntTrd *p) { return firstrep(msg, msgLen, MsgTypeTrdReport, p, sizeof(*p)); }
int32_t YesClntTrdGetNext(void *p) { (void)p; return next(); }
int32_t YesClntTrdV2GetNext(void *p) { (void)p; return next(); }
