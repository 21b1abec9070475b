/* Stand-in for the Windows CE system libraries coredll.dll and aygshell.dll on Linux/Mono:
 * only the calls the program makes. Window and power calls do nothing, the clock is left alone,
 * a named event is a lock file held for the life of the process, and the device id comes from
 * /etc/machine-id (or the host name). */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/file.h>
#include <unistd.h>

#define ERROR_ALREADY_EXISTS 183
#define IOCTL_HAL_GET_DEVICEID 0x01010054
#define DEVICE_ID_BYTES 20

/* ---- Single-instance guard ---- */

/* A handle is the file descriptor plus one, so that it is never zero. */
void *CreateEvent(void *attributes, int manualReset, int initialState, const char *name)
{
    char path[512];
    size_t n;
    int fd;
    (void)attributes; (void)manualReset; (void)initialState;

    if (name == NULL || name[0] == '\0') {
        fd = open("/dev/null", O_RDONLY | O_CLOEXEC);
        if (fd < 0)
            return NULL;
        errno = 0;
        return (void *)(intptr_t)(fd + 1);
    }

    n = (size_t)snprintf(path, sizeof path, "/tmp/coredll-event-%u-", (unsigned)getuid());
    for (; *name != '\0' && n < sizeof path - 6; name++)
        path[n++] = (*name == '/' || (unsigned char)*name < 32) ? '_' : *name;
    strcpy(path + n, ".lock");

    fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0600);
    if (fd < 0)
        return NULL; /* errno stays nonzero */
    if (flock(fd, LOCK_EX | LOCK_NB) != 0) {
        /* Another process holds the name: a handle, as Windows gives, and "already exists". */
        errno = ERROR_ALREADY_EXISTS;
        return (void *)(intptr_t)(fd + 1);
    }
    errno = 0;
    return (void *)(intptr_t)(fd + 1);
}

int CloseHandle(void *handle)
{
    intptr_t fd = (intptr_t)handle - 1;
    if (fd < 0)
        return 0;
    return close((int)fd) == 0;
}

/* ---- Windows, power, input, clock: nothing to do ---- */

void *FindWindow(const char *className, const char *windowName)
{
    (void)className; (void)windowName;
    return NULL;
}

void *ShowWindow(void *hwnd, int show)
{
    (void)hwnd; (void)show;
    return (void *)1;
}

int EnableWindow(void *hwnd, int enable)
{
    (void)hwnd; (void)enable;
    return 1;
}

int SetDevicePower(const char *device, int flags, int state)
{
    (void)device; (void)flags; (void)state;
    return 0; /* ERROR_SUCCESS */
}

int SHSetInputContext(void *hwnd, int feature, int *value)
{
    (void)hwnd; (void)feature; (void)value;
    return 0; /* ERROR_SUCCESS */
}

int SetLocalTime(const void *systemTime)
{
    (void)systemTime;
    return 1;
}

/* ---- Device id ---- */

/* The machine id, or the host name when there is none. */
static size_t machine_id(char *buf, size_t size)
{
    static const char *files[] = { "/etc/machine-id", "/var/lib/dbus/machine-id" };
    size_t i, n = 0;
    for (i = 0; i < sizeof files / sizeof files[0] && n == 0; i++) {
        FILE *f = fopen(files[i], "r");
        if (f != NULL) {
            n = fread(buf, 1, size - 1, f);
            fclose(f);
        }
        while (n > 0 && (buf[n - 1] == '\n' || buf[n - 1] == '\r' || buf[n - 1] == ' '))
            n--;
    }
    if (n == 0 && gethostname(buf, size - 1) == 0) {
        buf[size - 1] = '\0';
        n = strlen(buf);
    }
    return n;
}

/* Fills out[0..count) from the machine id and the caller's data (FNV-1a, one pass per byte). */
static void device_bytes(const unsigned char *data, size_t dataSize, unsigned char *out, size_t count)
{
    char id[256];
    size_t idSize = machine_id(id, sizeof id), i, j;
    for (i = 0; i < count; i++) {
        uint64_t h = 14695981039346656037ULL;
        h = (h ^ (uint64_t)i) * 1099511628211ULL;
        for (j = 0; j < idSize; j++)
            h = (h ^ (unsigned char)id[j]) * 1099511628211ULL;
        for (j = 0; j < dataSize; j++)
            h = (h ^ data[j]) * 1099511628211ULL;
        out[i] = (unsigned char)(h >> 24);
    }
}

int GetDeviceUniqueID(const unsigned char *appData, int appDataSize, int version,
                      unsigned char *output, unsigned int *outputSize)
{
    unsigned int n = DEVICE_ID_BYTES;
    (void)version;
    if (outputSize != NULL && *outputSize > 0 && *outputSize < n)
        n = *outputSize;
    if (output != NULL)
        device_bytes(appData, appData != NULL && appDataSize > 0 ? (size_t)appDataSize : 0, output, n);
    if (outputSize != NULL)
        *outputSize = n;
    return 0; /* S_OK */
}

static void put32(unsigned char *p, uint32_t v)
{
    p[0] = (unsigned char)v; p[1] = (unsigned char)(v >> 8);
    p[2] = (unsigned char)(v >> 16); p[3] = (unsigned char)(v >> 24);
}

/* IOCTL_HAL_GET_DEVICEID: a DEVICE_ID header of five little-endian 32-bit words (size, preset id
 * offset and length, platform id offset and length) followed by the two ids. */
int KernelIoControl(int code, void *in, int inSize, unsigned char *out, int outSize, int *bytesReturned)
{
    enum { HEADER = 20, PRESET = 16, PLATFORM = 16, TOTAL = HEADER + PRESET + PLATFORM };
    (void)in; (void)inSize;
    if (code != IOCTL_HAL_GET_DEVICEID || out == NULL || outSize < TOTAL) {
        if (bytesReturned != NULL)
            *bytesReturned = 0;
        return 0;
    }
    memset(out, 0, (size_t)outSize);
    put32(out + 0, TOTAL);
    put32(out + 4, HEADER);
    put32(out + 8, PRESET);
    put32(out + 12, HEADER + PRESET);
    put32(out + 16, PLATFORM);
    device_bytes(NULL, 0, out + HEADER, PRESET + PLATFORM);
    if (bytesReturned != NULL)
        *bytesReturned = TOTAL;
    return 1;
}
