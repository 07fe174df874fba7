// Stand-in for System.IO.Ports.SerialPort, compiled into the program where Mono's can't be used
// (it never raises DataReceived on Linux and can't open a pseudo-terminal). It reads and writes
// the device file through libc, with only the members the program calls. Once the device's other
// end has gone away, ReadLine throws and what is written is lost, as on a line with nothing on it.
// Baud rate, data bits, parity and stop bits are kept but not applied: the beacon stand-in's
// pseudo-terminal is raw.
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialPort
    {
        public const int InfiniteTimeout = -1;

        private readonly string portName;
        private readonly StringBuilder received = new StringBuilder();
        private readonly object sync = new object();
        private Decoder decoder;
        private volatile int fd = -1;
        private volatile bool broken;
        private Thread reader, raiser;

        public SerialPort() : this(null)
        {
        }

        public SerialPort(string portName)
        {
            this.portName = portName;
            ReadTimeout = InfiniteTimeout;
            WriteTimeout = InfiniteTimeout;
            NewLine = "\n";
            Encoding = Encoding.ASCII;
        }

        public event SerialDataReceivedEventHandler DataReceived;

        public int ReadTimeout { get; set; }
        public int WriteTimeout { get; set; }
        public string NewLine { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public Encoding Encoding { get; set; }

        public bool IsOpen
        {
            get { return fd >= 0; }
        }

        public static string[] GetPortNames()
        {
            return new[] { "ttyS*", "ttyUSB*", "ttyACM*" }.SelectMany(pattern => Directory.GetFiles("/dev", pattern)).ToArray();
        }

        public void Open()
        {
            if (fd >= 0)
                throw new InvalidOperationException("The port is already open.");
            int handle = open(portName, O_RDWR | O_NOCTTY);
            if (handle < 0)
                throw new IOException("Cannot open " + portName + " (errno " + Marshal.GetLastWin32Error() + ")");
            decoder = Encoding.GetDecoder();
            broken = false;
            fd = handle;
            reader = new Thread(readLoop) { IsBackground = true };
            raiser = new Thread(raiseLoop) { IsBackground = true };
            reader.Start();
            raiser.Start();
        }

        public void Close()
        {
            if (fd < 0)
                return;
            int handle = fd;
            lock (sync)
            {
                fd = -1;
                Monitor.PulseAll(sync);
            }
            reader.Join();
            close(handle);
        }

        public void DiscardInBuffer()
        {
            lock (sync)
                received.Clear();
        }

        public void DiscardOutBuffer()
        {
            // Writes go straight to the device, so nothing waits to be sent.
        }

        public void Write(string text)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The port is closed.");
            if (broken)
                return;         // As on a line with nothing at its other end
            byte[] bytes = Encoding.GetBytes(text);
            if (write(fd, bytes, (IntPtr)bytes.Length).ToInt64() != bytes.Length)
                throw new IOException("Write to " + portName + " failed (errno " + Marshal.GetLastWin32Error() + ")");
        }

        /// <summary>
        /// Waits for NewLine or ReadTimeout; throws once the port is closed or its other end is gone.
        /// </summary>
        public string ReadLine()
        {
            DateTime until = DateTime.Now.AddMilliseconds(ReadTimeout);
            lock (sync)
            {
                while (true)
                {
                    int end = received.ToString().IndexOf(NewLine, StringComparison.Ordinal);
                    if (end >= 0)
                    {
                        string line = received.ToString(0, end);
                        received.Remove(0, end + NewLine.Length);
                        return line;
                    }
                    if (!IsOpen || broken)
                        throw new IOException("The port is closed.");
                    if (ReadTimeout == InfiniteTimeout)
                        Monitor.Wait(sync);
                    else if (DateTime.Now >= until || !Monitor.Wait(sync, until - DateTime.Now))
                        throw new TimeoutException();
                }
            }
        }

        // Buffers what arrives, until the port is closed or the device goes away
        private void readLoop()
        {
            byte[] bytes = new byte[256];
            char[] chars = new char[256];
            PollFd[] poller = { new PollFd { fd = fd, events = POLLIN } };
            while (fd >= 0)
            {
                int ready = poll(poller, (IntPtr)1, 100);
                if (ready == 0 || (ready < 0 && Marshal.GetLastWin32Error() == EINTR))
                    continue;
                int count = ready > 0 && (poller[0].revents & POLLIN) != 0 ? (int)read(poller[0].fd, bytes, (IntPtr)bytes.Length) : -1;
                lock (sync)
                {
                    if (count <= 0)
                    {
                        broken = true;
                    }
                    else
                    {
                        received.Append(chars, 0, decoder.GetChars(bytes, 0, count, chars, 0));
                    }
                    Monitor.PulseAll(sync);
                }
                if (count <= 0)
                    return;
            }
        }

        // Raises DataReceived on its own thread, one call at a time, while data waits
        private void raiseLoop()
        {
            while (true)
            {
                lock (sync)
                {
                    while (received.Length == 0 && IsOpen && !broken)
                        Monitor.Wait(sync);
                    if (fd < 0 || received.Length == 0)
                        return;
                }
                SerialDataReceivedEventHandler handler = DataReceived;
                if (handler != null)
                    handler(this, null);        // The framework's event arguments can't be made outside it
                else
                    Thread.Sleep(10);
                if (broken)
                    return;
            }
        }

        #region libc

        private const int O_RDWR = 2, O_NOCTTY = 0x100, EINTR = 4;
        private const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags);

        [DllImport("libc", SetLastError = true)]
        private static extern int close(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

        [DllImport("libc", SetLastError = true)]
        private static extern int poll([In, Out] PollFd[] fds, IntPtr count, int timeout);

        #endregion
    }
}
