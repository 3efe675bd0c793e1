/*
 * 替身(stand-in): 代替串口硬件，只由 stubs/start.sh 以 LD_PRELOAD 载入，程序代码从不载入。
 * 本机没有串口，socat 建一对伪终端。Mono 的 SerialPort.Open() 在伪终端上失败:
 * DTR/RTS 的 TIOCMGET/TIOCMSET 得到 ENOTTY，带 PARENB 的 tcsetattr 得到 EINVAL。
 * 这里把调制解调器线的 ioctl 当作成功(TIOCMGET 给 0)，并在调用真正的 tcsetattr 前清掉
 * PARENB/PARODD，真正的 SerialPort 代码就能以偶校验打开伪终端。
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (request == TIOCMGET) {
        *(int *)arg = 0;
        return 0;
    }
    if (request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        return 0;
    if (!real_ioctl)
        real_ioctl = dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, arg);
}

int tcsetattr(int fd, int optional_actions, const struct termios *termios_p)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    struct termios copy = *termios_p;

    copy.c_cflag &= ~(PARENB | PARODD);
    if (!real_tcsetattr)
        real_tcsetattr = dlsym(RTLD_NEXT, "tcsetattr");
    return real_tcsetattr(fd, optional_actions, &copy);
}
