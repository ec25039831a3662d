/*
 * Stand-in for the modem-control lines of a serial port, for running SPort on a pseudo-terminal.
 * Mono's SerialPort sets DTR and RTS with TIOCMGET and TIOCMSET when it opens a port; a pty has no
 * modem lines and refuses those ioctls with ENOTTY. Loaded with LD_PRELOAD, this answers them on a
 * terminal that refuses them as a line that holds the bits it was given, and passes every other
 * call through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list ap;
	void *arg;
	int result;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *)) dlsym(RTLD_NEXT, "ioctl");

	result = real_ioctl(fd, request, arg);
	if (result != -1 || errno != ENOTTY || !isatty(fd))
		return result;

	switch (request) {
	case TIOCMGET:
		*(int *) arg = lines;
		return 0;
	case TIOCMSET:
		lines = *(int *) arg;
		return 0;
	case TIOCMBIS:
		lines |= *(int *) arg;
		return 0;
	case TIOCMBIC:
		lines &= ~*(int *) arg;
		return 0;
	}
	return result;
}
