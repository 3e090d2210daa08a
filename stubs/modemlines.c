/* Stands in for serial hardware: Mono's SerialPort.Open sets DTR and RTS, which a pty refuses
 * ("Inappropriate ioctl for device"). Preloaded (LD_PRELOAD), this answers the modem-line ioctls
 * (TIOCMBIS, TIOCMBIC, TIOCMGET, TIOCMSET) with success when the real call fails, and passes
 * everything else on. Build: gcc -shared -fPIC -o modemlines.so modemlines.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *argument = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
    {
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }
    int result = real_ioctl(fd, request, argument);
    if (result == -1 && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET && argument)
        {
            *(int *)argument = 0;
        }
        errno = 0;
        return 0;
    }
    return result;
}
