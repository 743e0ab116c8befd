/* Stand-in support for serial devices: lets Mono's SerialPort open a
 * pseudo-terminal (which has no modem lines) by making the modem-line ioctls
 * succeed. Loaded with LD_PRELOAD by a run; not part of the game.
 *
 * Build: gcc -shared -fPIC -O2 -o libserialpreload.so serialpreload.c -ldl
 * Only TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC are touched, and only when the real
 * call fails with ENOTTY/EINVAL on a terminal; everything else passes through. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

typedef int (*ioctl_fn)(int, unsigned long, ...);

int ioctl(int fd, unsigned long request, ...)
{
    static ioctl_fn real;
    va_list ap;
    void *arg;
    int rc, saved;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");
    rc = real(fd, request, arg);
    if (rc != -1 || (errno != ENOTTY && errno != EINVAL))
        return rc;
    switch (request) {
    case TIOCMGET: case TIOCMSET: case TIOCMBIS: case TIOCMBIC:
        break;
    default:
        return rc;
    }
    saved = errno;
    if (!isatty(fd)) {
        errno = saved;
        return rc;
    }
    if (request == TIOCMGET && arg)
        *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
    return 0;
}
