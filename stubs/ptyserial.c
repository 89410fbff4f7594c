/* Stand-in for a serial port's modem lines: an LD_PRELOAD library that lets Mono open a
 * pseudo-terminal as a serial port. Mono's SerialPort.Open sets DTR and RTS with the ioctls
 * TIOCMGET and TIOCMSET, which a pty refuses with ENOTTY; those two then succeed here, TIOCMGET
 * reporting no lines set. Every other call, and every other answer, passes through. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
