/* Stand-in for the modem-control lines of a serial port, for a pseudo-terminal.
 * Preloaded (LD_PRELOAD) into a Mono process that opens a pty slave with System.IO.Ports.SerialPort:
 * the pty driver answers TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with ENOTTY, which Mono 6.8 reports as an
 * IOException from Open() and from RtsEnable/DtrEnable. For a terminal, these calls are kept here per
 * descriptor as a real line would keep them; every other ioctl goes to the C library unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

#define MAX_FD 1024
static int lines[MAX_FD];

int ioctl(int fd, unsigned long request, ...)
{
  static int (*real_ioctl)(int, unsigned long, void *);
  va_list ap;
  void *arg;
  int result, *value;

  va_start(ap, request);
  arg = va_arg(ap, void *);
  va_end(ap);
  if (!real_ioctl)
    real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
  result = real_ioctl(fd, request, arg);
  if (result != -1 || errno != ENOTTY || fd < 0 || fd >= MAX_FD || !isatty(fd))
    return result;

  value = (int *)arg;
  switch (request) {
  case TIOCMGET: *value = lines[fd] | TIOCM_CTS | TIOCM_DSR | TIOCM_CD; return 0;
  case TIOCMSET: lines[fd] = *value; return 0;
  case TIOCMBIS: lines[fd] |= *value; return 0;
  case TIOCMBIC: lines[fd] &= ~*value; return 0;
  }
  errno = ENOTTY;
  return -1;
}
