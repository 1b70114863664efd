/*
 * Stand-in for a serial driver, for Mono 6.8 on Linux: LD_PRELOAD it so that SerialPort.Open
 * can open a pseudo-terminal. A pty has no modem lines, so TIOCMGET and TIOCMSET fail with
 * ENOTTY, and it keeps no character size or parity, so glibc's tcsetattr, reading the settings
 * back, fails with EINVAL once the parity bit differs from before. On a pty both succeed here
 * (the modem lines read as all off).
 * Build: gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

static int is_pty(int fd)
{
    const char *name = ttyname(fd);
    return name && strncmp(name, "/dev/pts/", 9) == 0;
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        && is_pty(fd)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}

int tcsetattr(int fd, int actions, const struct termios *settings)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");

    int result = real_tcsetattr(fd, actions, settings);
    if (result == -1 && errno == EINVAL && is_pty(fd))
        return 0;
    return result;
}
