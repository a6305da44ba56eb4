/*
 * Stand-in for the modem-control lines of a real serial port (LD_PRELOAD shim).
 *
 * Mono's SerialPort sets DTR/RTS when it opens a port; on a pty (socat pair of stubs/equipo.sh)
 * the TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC ioctls fail with ENOTTY and Open() throws. This shim
 * turns that ENOTTY into success and keeps the modem bits in a variable.
 *
 * Build: gcc -shared -fPIC -O2 -o libptyshim.so ptyshim.c -ldl   (stubs/equipo.sh does it)
 * Use:   LD_PRELOAD=/path/libptyshim.so mono Correctoras.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

static int fake_bits = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...) = 0;
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real_ioctl(fd, req, arg);
    if (r == -1 && errno == ENOTTY) {
        switch (req) {
        case TIOCMGET: if (arg) *(int *)arg = fake_bits; errno = 0; return 0;
        case TIOCMSET: if (arg) fake_bits = *(int *)arg; errno = 0; return 0;
        case TIOCMBIS: if (arg) fake_bits |= *(int *)arg; errno = 0; return 0;
        case TIOCMBIC: if (arg) fake_bits &= ~*(int *)arg; errno = 0; return 0;
        }
    }
    return r;
}
