/* Stand-in for a real serial port's modem lines, loaded with LD_PRELOAD: the modem-control ioctls
   (TIOCMBIS, TIOCMBIC, TIOCMSET, TIOCMGET) that a pty refuses succeed, so that Mono's SerialPort opens
   the scanner's socat pty. Every other call, and every one that succeeds, is left as it is. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list args;
	va_start(args, request);
	void *argument = va_arg(args, void *);
	va_end(args);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	int result = real_ioctl(fd, request, argument);
	if (result == -1 && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET)) {
		if (request == TIOCMGET)
			*(int *)argument = 0;
		return 0;
	}
	return result;
}
