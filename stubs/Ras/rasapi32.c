/*
 * Stand-in for the Windows dial-up API (rasapi32.dll, RasDialDlg of rasdlg.dll, FormatMessage of
 * kernel32.dll) that 031 (Ras.Connection, Ras.Entries, RasErrorString) calls, for Mono on Linux.
 * A phone-book entry's "number" is a TCP address on 127.0.0.1: dialing it opens a TCP connection
 * there (the line is up while that connection is open), hanging up closes it.
 * Phone book: the file named by the environment variable RAS_PHONEBOOK, one entry a line,
 * "EntryName=127.0.0.1:port". Mono on Linux marshals CharSet.Auto as 8-bit text, so every TCHAR is
 * a char here. Build: gcc -shared -fPIC -pthread -o librasapi32.so rasapi32.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>
#include <unistd.h>
#include <errno.h>
#include <sys/socket.h>
#include <netinet/in.h>
#include <arpa/inet.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_BUFFER_TOO_SMALL 603
#define ERROR_CANNOT_FIND_PHONEBOOK_ENTRY 623
#define ERROR_INVALID_SIZE 632
#define ERROR_PORT_NOT_AVAILABLE 633
#define ERROR_NO_ANSWER 678

enum { OpenPort = 0, ConnectDevice = 2, DeviceConnected = 3, Authenticate = 5, Authenticated = 14,
       Connected = 0x2000, Disconnected = 0x2001 };

typedef struct { int dwSize; char szEntryName[257]; char szPhoneNumber[129]; char szCallbackNumber[129];
                 char szUserName[257]; char szPassword[257]; char szDomain[16]; int dwSubEntry; int dwCallbackId; } RASDIALPARAMS;
typedef struct { int dwSize; void *hRasConn; char szEntryName[257]; char szDeviceType[17]; char szDeviceName[129]; } RASCONN;
typedef struct { int dwSize; int rasconnstate; unsigned dwError; char szDeviceType[17]; char szDeviceName[129];
                 char szPhoneNumber[129]; } RASCONNSTATUS;
typedef struct { int dwSize; char szEntryName[257]; int dwFlags; char szPhonebookPath[261]; } RASENTRYNAME;
typedef struct { int dwSize; void *hwndOwner; int dwFlags; int xDlg; int yDlg; int dwSubEntry; int dwError;
                 int reserved; int reserved2; } RASDIALDLG;
typedef void (*RasDialFunc2)(int callbackId, int subEntry, void *hrasconn, unsigned msg, int state, int error, int extError);

#define MAX_CONN 16
typedef struct { int used; int fd; int state; unsigned error; char entry[257]; char number[129]; int callbackId;
                 RasDialFunc2 notifier; } Conn;
static Conn conns[MAX_CONN];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* Reads the phone book; returns the number of entries, copying entry i's name and number when asked. */
static int phonebook(int want, char *name, char *number)
{
    const char *path = getenv("RAS_PHONEBOOK");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[512];
    int n = 0;
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        char *eq = strchr(line, '=');
        if (!eq) continue;
        *eq = 0;
        line[strcspn(line, "\r\n")] = 0;
        eq[1 + strcspn(eq + 1, "\r\n")] = 0;
        if (n == want) {
            if (name) { strncpy(name, line, 256); name[256] = 0; }
            if (number) { strncpy(number, eq + 1, 128); number[128] = 0; }
        }
        n++;
    }
    fclose(f);
    return n;
}

static int find_entry(const char *entry, char *number)
{
    char name[257];
    int n = phonebook(-1, NULL, NULL);
    for (int i = 0; i < n; i++) {
        phonebook(i, name, number);
        if (strcmp(name, entry) == 0) return 0;
    }
    return ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
}

/* "Dials" host:port: a TCP connection; returns a socket or -1. */
static int dial(const char *number)
{
    char host[129];
    struct sockaddr_in addr;
    const char *colon = strrchr(number, ':');
    int fd;
    if (!colon || colon - number > 128) return -1;
    memcpy(host, number, colon - number);
    host[colon - number] = 0;
    memset(&addr, 0, sizeof addr);
    addr.sin_family = AF_INET;
    addr.sin_port = htons((unsigned short)atoi(colon + 1));
    if (inet_pton(AF_INET, host, &addr.sin_addr) != 1) return -1;
    fd = socket(AF_INET, SOCK_STREAM, 0);
    if (fd < 0) return -1;
    if (connect(fd, (struct sockaddr *)&addr, sizeof addr) != 0) { close(fd); return -1; }
    return fd;
}

static Conn *get(void *h)
{
    long i = (long)h - 1;
    return (i >= 0 && i < MAX_CONN && conns[i].used) ? &conns[i] : NULL;
}

static void notify(Conn *c, int state, int error)
{
    if (c->notifier) c->notifier(c->callbackId, 0, (void *)(long)(c - conns + 1), 0xCCCD, state, error, 0);
}

static void run_dial(Conn *c)
{
    int fd;
    notify(c, OpenPort, 0);
    notify(c, ConnectDevice, 0);
    fd = dial(c->number);
    pthread_mutex_lock(&lock);
    if (fd < 0) { c->state = Disconnected; c->error = ERROR_NO_ANSWER; }
    else { c->fd = fd; c->state = Connected; c->error = 0; }
    pthread_mutex_unlock(&lock);
    if (fd < 0) { notify(c, Disconnected, ERROR_NO_ANSWER); return; }
    notify(c, DeviceConnected, 0);
    notify(c, Authenticate, 0);
    notify(c, Authenticated, 0);
    notify(c, Connected, 0);
}

static void *dial_thread(void *arg) { run_dial((Conn *)arg); return NULL; }

unsigned RasGetEntryDialParams(const char *phonebookPath, RASDIALPARAMS *p, int *passwordExist)
{
    if (p->dwSize != (int)sizeof(RASDIALPARAMS)) return ERROR_INVALID_SIZE;
    *passwordExist = 0;
    return find_entry(p->szEntryName, p->szPhoneNumber);
}

unsigned RasDial(void *extensions, const char *phonebookPath, RASDIALPARAMS *p, unsigned notifierType,
                 RasDialFunc2 notifier, void **handle)
{
    char number[129];
    Conn *c = NULL;
    if (p->dwSize != (int)sizeof(RASDIALPARAMS)) return ERROR_INVALID_SIZE;
    if (find_entry(p->szEntryName, number) != 0) return ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
    if (p->szPhoneNumber[0]) strcpy(number, p->szPhoneNumber);
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_CONN && !c; i++) if (!conns[i].used) c = &conns[i];
    if (c) {
        memset(c, 0, sizeof *c);
        c->used = 1; c->fd = -1; c->state = OpenPort;
        strcpy(c->entry, p->szEntryName); strcpy(c->number, number);
        c->callbackId = p->dwCallbackId; c->notifier = notifier;
    }
    pthread_mutex_unlock(&lock);
    if (!c) return ERROR_PORT_NOT_AVAILABLE;
    *handle = (void *)(long)(c - conns + 1);
    if (notifier) {
        pthread_t t;
        pthread_create(&t, NULL, dial_thread, c);
        pthread_detach(t);
        return 0;
    }
    run_dial(c);
    return c->state == Connected ? 0 : c->error;
}

unsigned RasHangUp(void *h)
{
    Conn *c;
    pthread_mutex_lock(&lock);
    c = get(h);
    if (c) { if (c->fd >= 0) close(c->fd); c->used = 0; }
    pthread_mutex_unlock(&lock);
    return c ? 0 : ERROR_INVALID_HANDLE;
}

unsigned RasGetConnectStatus(void *h, RASCONNSTATUS *s)
{
    Conn *c;
    char b;
    if (s->dwSize != (int)sizeof(RASCONNSTATUS)) return ERROR_INVALID_SIZE;
    pthread_mutex_lock(&lock);
    c = get(h);
    if (c) {
        /* The line drops when the far end closes the connection. */
        if (c->state == Connected && recv(c->fd, &b, 1, MSG_PEEK | MSG_DONTWAIT) == 0) c->state = Disconnected;
        s->rasconnstate = c->state;
        s->dwError = c->error;
        strcpy(s->szDeviceType, "modem");
        strcpy(s->szDeviceName, "stand-in");
        strcpy(s->szPhoneNumber, c->number);
    }
    pthread_mutex_unlock(&lock);
    return c ? 0 : ERROR_INVALID_HANDLE;
}

unsigned RasEnumConnections(RASCONN *list, unsigned *cb, unsigned *count)
{
    unsigned n = 0, k = 0;
    if (list == NULL || list[0].dwSize != (int)sizeof(RASCONN)) return ERROR_INVALID_SIZE;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_CONN; i++) if (conns[i].used) n++;
    *count = n;
    if (*cb < n * sizeof(RASCONN)) { *cb = n * sizeof(RASCONN); pthread_mutex_unlock(&lock); return ERROR_BUFFER_TOO_SMALL; }
    for (int i = 0; i < MAX_CONN; i++) {
        if (!conns[i].used) continue;
        memset(&list[k], 0, sizeof(RASCONN));
        list[k].dwSize = sizeof(RASCONN);
        list[k].hRasConn = (void *)(long)(i + 1);
        strcpy(list[k].szEntryName, conns[i].entry);
        strcpy(list[k].szDeviceType, "modem");
        strcpy(list[k].szDeviceName, "stand-in");
        k++;
    }
    *cb = n * sizeof(RASCONN);
    pthread_mutex_unlock(&lock);
    return 0;
}

unsigned RasEnumEntries(const char *reserved, const char *phonebookPath, RASENTRYNAME *list, unsigned *cb, unsigned *count)
{
    unsigned n;
    const char *path = getenv("RAS_PHONEBOOK");
    if (list == NULL || list[0].dwSize != (int)sizeof(RASENTRYNAME)) return ERROR_INVALID_SIZE;
    n = (unsigned)phonebook(-1, NULL, NULL);
    *count = n;
    if (*cb < n * sizeof(RASENTRYNAME)) { *cb = n * sizeof(RASENTRYNAME); return ERROR_BUFFER_TOO_SMALL; }
    for (unsigned i = 0; i < n; i++) {
        memset(&list[i], 0, sizeof(RASENTRYNAME));
        list[i].dwSize = sizeof(RASENTRYNAME);
        phonebook((int)i, list[i].szEntryName, NULL);
        strncpy(list[i].szPhonebookPath, path ? path : "", 260);
    }
    *cb = n * sizeof(RASENTRYNAME);
    return 0;
}

unsigned RasGetErrorString(unsigned code, char *buffer, int size)
{
    const char *text = NULL;
    switch (code) {
    case ERROR_INVALID_HANDLE: text = "The handle is invalid."; break;
    case ERROR_BUFFER_TOO_SMALL: text = "The buffer is too small."; break;
    case ERROR_CANNOT_FIND_PHONEBOOK_ENTRY: text = "The phone-book entry was not found."; break;
    case ERROR_INVALID_SIZE: text = "The structure size is incorrect."; break;
    case ERROR_PORT_NOT_AVAILABLE: text = "No port is available."; break;
    case ERROR_NO_ANSWER: text = "There was no answer."; break;
    }
    if (!text || size <= 0) return ERROR_INVALID_PARAMETER;
    strncpy(buffer, text, size - 1);
    buffer[size - 1] = 0;
    return 0;
}

/* No dialog on this platform: dials the entry with its stored settings, as pressing "Dial" would. */
int RasDialDlg(const char *phonebookPath, const char *entry, const char *phoneNumber, RASDIALDLG *info)
{
    RASDIALPARAMS p;
    void *h = NULL;
    unsigned r;
    memset(&p, 0, sizeof p);
    p.dwSize = sizeof p;
    strncpy(p.szEntryName, entry, 256);
    if (phoneNumber) strncpy(p.szPhoneNumber, phoneNumber, 128);
    r = RasDial(NULL, phonebookPath, &p, 0, NULL, &h);
    if (r != 0 && h) RasHangUp(h);
    info->dwError = (int)r;
    return r == 0;
}

/* kernel32 FormatMessage: this stand-in knows no system message texts. */
unsigned FormatMessage(unsigned flags, void *source, unsigned id, unsigned lang, char *buffer, int size, void *args)
{
    if (size > 0) buffer[0] = 0;
    return 0;
}
