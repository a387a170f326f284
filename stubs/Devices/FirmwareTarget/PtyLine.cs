// Stand-in for the cable and FTDI USB serial adapter between the PC and the device: a pseudo-terminal
// pair whose slave is linked as /dev/ttyUSB<n>, the name Mono's SerialPort.GetPortNames lists.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Devices.FirmwareTarget
{
    /// <summary>The device's end of a serial line: bytes written here arrive at the port, and back.</summary>
    public sealed class PtyLine : IDisposable
    {
        private const int O_RDWR = 2, O_NOCTTY = 0x100, TCSANOW = 0;
        private const short POLLIN = 1;

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int ptsname_r(int fd, byte[] buf, IntPtr len);
        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern int poll(ref PollFd fds, IntPtr nfds, int timeout);
        [DllImport("libc", SetLastError = true)] private static extern int symlink(string target, string link);
        [DllImport("libc", SetLastError = true)] private static extern int unlink(string path);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr readlink(string path, byte[] buf, IntPtr len);

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd { public int fd; public short events; public short revents; }

        private readonly int _master;
        private readonly int _slave;
        private readonly byte[] _buffer = new byte[4096];
        private int _start, _end;

        public PtyLine()
        {
            _master = posix_openpt(O_RDWR | O_NOCTTY);
            if(_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0)
                throw new IOException("No pseudo-terminal: errno " + Marshal.GetLastWin32Error());
            var name = new byte[128];
            ptsname_r(_master, name, (IntPtr)name.Length);
            SlaveName = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));

            // The device keeps the slave open too, so the line stays up while the port is closed and
            // reopened; raw mode until the port's own settings are applied.
            _slave = open(SlaveName, O_RDWR | O_NOCTTY);
            var termios = new byte[256];
            tcgetattr(_slave, termios);
            cfmakeraw(termios);
            tcsetattr(_slave, TCSANOW, termios);

            // Links left by killed runs may point at this pty's number, now reused: they are gone too.
            foreach(var stale in Directory.GetFiles("/dev", "ttyUSB*"))
            {
                var target = new byte[128];
                var length = (int)readlink(stale, target, (IntPtr)target.Length);
                if(length > 0 && Encoding.ASCII.GetString(target, 0, length) == SlaveName)
                    unlink(stale);
            }

            for(var n = 0; PortName == null; n++)
            {
                var link = "/dev/ttyUSB" + n;
                // A link whose pty is gone (left by a killed run) does not "exist" and is replaced.
                if(!File.Exists(link))
                {
                    unlink(link);
                    if(symlink(SlaveName, link) == 0)
                        PortName = link;
                }
                if(PortName == null && n > 255)
                    throw new IOException("No free /dev/ttyUSB name: errno " + Marshal.GetLastWin32Error());
            }
        }

        /// <summary>The name a program opens, e.g. /dev/ttyUSB0.</summary>
        public string PortName { get; private set; }

        public string SlaveName { get; private set; }

        /// <summary>Next byte from the port, or -1 when none comes within the timeout.</summary>
        public int ReadByte(int timeoutMs)
        {
            if(_start == _end)
            {
                var pfd = new PollFd { fd = _master, events = POLLIN };
                if(poll(ref pfd, (IntPtr)1, timeoutMs) <= 0)
                    return -1;
                var count = (int)read(_master, _buffer, (IntPtr)_buffer.Length);
                if(count <= 0)
                    return -1;
                _start = 0;
                _end = count;
            }
            return _buffer[_start++];
        }

        public void Write(params byte[] data)
        {
            for(var sent = 0; sent < data.Length; )
            {
                var chunk = new byte[data.Length - sent];
                Array.Copy(data, sent, chunk, 0, chunk.Length);
                var count = (int)write(_master, chunk, (IntPtr)chunk.Length);
                if(count < 0)
                    throw new IOException("Write failed: errno " + Marshal.GetLastWin32Error());
                sent += count;
            }
        }

        public void Write(string text)
        {
            Write(Encoding.ASCII.GetBytes(text));
        }

        public void Dispose()
        {
            if(PortName != null)
                File.Delete(PortName);
            close(_slave);
            close(_master);
        }
    }
}
