/* Stand-in for a pen tablet's Wintab driver (wintab32.dll), a device these machines lack.
 * It reads pen packets as lines from the file named by WINTAB_PACKETS: "x y pressure" is a
 * packet in proximity, "out" a packet out of proximity. Build: gcc -shared -fPIC -o out/libwintab32.so */
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define WTI_DEFSYSCTX 4
#define WTI_DEVICES 100
#define DVC_NAME 1
#define LOGCONTEXT_SIZE 172
#define TPS_PROXIMITY 1

static const char name[] = "Wintab stand-in tablet";
static int packets = -1;
static char pending[4096];
static size_t used;

unsigned int WTInfoA(unsigned int category, unsigned int index, void *output) {
    if (category == WTI_DEVICES && index == DVC_NAME) {
        if (output) memcpy(output, name, sizeof name);
        return sizeof name;
    }
    if (category == WTI_DEFSYSCTX) {
        if (output) memset(output, 0, LOGCONTEXT_SIZE);
        return LOGCONTEXT_SIZE;
    }
    return category == 0 ? LOGCONTEXT_SIZE : 0;
}

void *WTOpenA(void *window, void *context, int enable) {
    const char *path = getenv("WINTAB_PACKETS");
    packets = path ? open(path, O_RDONLY | O_NONBLOCK) : -1;
    used = 0;
    return (void *)1;
}

int WTPacketsGet(void *context, int max, int *out) {
    int filled = 0, x, y, pressure;
    ssize_t n;
    char *line = pending, *end;
    if (packets < 0) return 0;
    while (used < sizeof pending - 1 && (n = read(packets, pending + used, sizeof pending - 1 - used)) > 0)
        used += n;
    while (filled < max && (end = memchr(line, '\n', pending + used - line))) {
        *end = 0;
        int *packet = out + 4 * filled;
        if (sscanf(line, "%d %d %d", &x, &y, &pressure) == 3) {
            packet[0] = 0, packet[1] = x, packet[2] = y, packet[3] = pressure;
            filled++;
        } else if (strcmp(line, "out") == 0) {
            packet[0] = TPS_PROXIMITY, packet[1] = packet[2] = packet[3] = 0;
            filled++;
        }
        line = end + 1;
    }
    used -= line - pending;
    memmove(pending, line, used);
    return filled;
}

int WTClose(void *context) {
    if (packets >= 0) close(packets);
    packets = -1;
    return 1;
}
