/* Stand-in for the modem-control lines (DTR/RTS/CTS/DSR/DCD) that a real serial port has and a pseudo-terminal lacks. */
/* Loaded with LD_PRELOAD: when the real ioctl refuses TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC (a pty does, ENOTTY/EINVAL),  */
/* it answers success instead, and TIOCMGET reports DTR, RTS, CTS, DSR and DCD as set. Every other call is passed on.    */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real_ioctl(fd, req, arg);
    if (r == -1 && (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
        if (req == TIOCMGET && arg)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        errno = 0;
        return 0;
    }
    return r;
}
