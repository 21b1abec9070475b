// Stand-in for the handheld's barcode reader SDK: a "read" is a line of the process's standard
// input. Also holds the generic reader data and the result codes the reader hands back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Symbol
{
    public enum Results
    {
        SUCCESS = 0
    }
}

namespace Symbol.Generic
{
    public class ReaderData : IDisposable
    {
        public Symbol.Results Result { get; internal set; }
        public string Text { get; internal set; }

        public void Dispose()
        {
        }
    }
}

namespace Symbol.Barcode
{
    public enum ReaderDataTypes
    {
        Text
    }

    public enum ReaderDataLengths
    {
        MaximumLabel = 2710
    }

    public class ReaderData : Symbol.Generic.ReaderData
    {
        public ReaderData(ReaderDataTypes type, ReaderDataLengths length)
        {
            Text = "";
        }
    }

    public class DecoderAPI
    {
        public class dpI2OF5
        {
            public int MinimumLength { get; set; }
            public int MaximumLength { get; set; }
        }

        public class dpCODE128
        {
            public int MinimumLength { get; set; }
            public int MaximumLength { get; set; }
        }

        private readonly dpI2OF5 _i2of5 = new dpI2OF5();
        private readonly dpCODE128 _code128 = new dpCODE128();

        public dpI2OF5 I2OF5 { get { return _i2of5; } }
        public dpCODE128 CODE128 { get { return _code128; } }
    }

    public class ReaderActions
    {
        private readonly Reader _reader;

        internal ReaderActions(Reader reader)
        {
            _reader = reader;
        }

        public void Enable()
        {
            _reader.SetEnabled(true);
        }

        public void Disable()
        {
            _reader.SetEnabled(false);
        }

        /// <summary>Arms one read: the next line of standard input fills readerData.</summary>
        public void Read(ReaderData readerData)
        {
            _reader.Arm(readerData);
        }
    }

    /// <summary>
    /// A reader. ReadNotify is raised on the thread that created the reader when it has one
    /// (a form's thread), else on the thread that reads standard input.
    /// </summary>
    public class Reader : IDisposable
    {
        private readonly SynchronizationContext _context;
        private readonly ReaderActions _actions;
        private readonly DecoderAPI _decoders = new DecoderAPI();
        private readonly Queue<ReaderData> _results = new Queue<ReaderData>();
        private EventHandler _readNotify;
        private ReaderData _pending;
        private bool _enabled;
        private bool _disposed;

        public Reader()
        {
            _context = SynchronizationContext.Current;
            _actions = new ReaderActions(this);
        }

        public ReaderActions Actions { get { return _actions; } }

        public DecoderAPI Decoders { get { return _decoders; } }

        public event EventHandler ReadNotify
        {
            add { lock (StdinLines.Sync) { _readNotify += value; Monitor.PulseAll(StdinLines.Sync); } }
            remove { lock (StdinLines.Sync) { _readNotify -= value; } }
        }

        /// <summary>The oldest delivered read, or null when there is none.</summary>
        public ReaderData GetNextReaderData()
        {
            lock (StdinLines.Sync)
            {
                return _results.Count > 0 ? _results.Dequeue() : null;
            }
        }

        public void Dispose()
        {
            lock (StdinLines.Sync)
            {
                _disposed = true;
                _enabled = false;
                _pending = null;
                _readNotify = null;
                _results.Clear();
                StdinLines.Waiting.Remove(this);
            }
        }

        internal void SetEnabled(bool enabled)
        {
            lock (StdinLines.Sync)
            {
                if (_disposed)
                    throw new ObjectDisposedException("Reader");
                _enabled = enabled;
                if (!enabled)
                {
                    // Disabling cancels the armed read.
                    _pending = null;
                    StdinLines.Waiting.Remove(this);
                }
                Monitor.PulseAll(StdinLines.Sync);
            }
        }

        internal void Arm(ReaderData readerData)
        {
            if (readerData == null)
                throw new ArgumentNullException("readerData");
            lock (StdinLines.Sync)
            {
                if (_disposed)
                    throw new ObjectDisposedException("Reader");
                _pending = readerData;
                if (!StdinLines.Waiting.Contains(this))
                    StdinLines.Waiting.Add(this);
                Monitor.PulseAll(StdinLines.Sync);
            }
            StdinLines.Start();
        }

        // Called with StdinLines.Sync held.
        internal bool Ready
        {
            get { return _enabled && !_disposed && _pending != null && _readNotify != null; }
        }

        // Called with StdinLines.Sync held, on the stdin thread.
        internal void Deliver(string line)
        {
            ReaderData data = _pending;
            _pending = null;
            data.Text = line;
            data.Result = Symbol.Results.SUCCESS;

            ReaderData result = new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.MaximumLabel);
            result.Text = line;
            result.Result = Symbol.Results.SUCCESS;
            _results.Enqueue(result);
        }

        // Called on the stdin thread without the lock held, after Deliver.
        internal void Notify()
        {
            if (_context != null)
                _context.Post(delegate { RaiseReadNotify(); }, null);
            else
                RaiseReadNotify();
        }

        private void RaiseReadNotify()
        {
            EventHandler handler;
            lock (StdinLines.Sync)
            {
                handler = (_enabled && !_disposed) ? _readNotify : null;
                if (handler == null)
                    _results.Clear();
            }
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The one thread per process that reads standard input. A line waits until some reader is
    /// enabled, has a ReadNotify handler and an armed read.
    /// </summary>
    internal static class StdinLines
    {
        internal static readonly object Sync = new object();
        internal static readonly List<Reader> Waiting = new List<Reader>();
        private static Thread _thread;

        internal static void Start()
        {
            lock (Sync)
            {
                if (_thread != null)
                    return;
                _thread = new Thread(Run);
                _thread.IsBackground = true;
                _thread.Name = "Barcode reader (standard input)";
                _thread.Start();
            }
        }

        private static void Run()
        {
            // A read from a terminal by a background job would stop the whole process.
            if (IsBackgroundOnTerminal() || IsProgramFile())
                return;

            string line;
            while ((line = ReadLine()) != null)
            {
                Reader reader;
                lock (Sync)
                {
                    while ((reader = FirstReady()) == null)
                        Monitor.Wait(Sync);
                    Waiting.Remove(reader);
                    reader.Deliver(line);
                }
                reader.Notify();
            }
        }

        /// <summary>The next line of standard input, or null at its end or when there is none.</summary>
        private static string ReadLine()
        {
            try
            {
                return Console.In.ReadLine();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static Reader FirstReady()
        {
            foreach (Reader reader in Waiting)
            {
                if (reader.Ready)
                    return reader;
            }
            return null;
        }

        [DllImport("libc")]
        private static extern int isatty(int fd);

        [DllImport("libc")]
        private static extern int getpgrp();

        [DllImport("libc")]
        private static extern int tcgetpgrp(int fd);

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr readlink(string path, byte[] buffer, IntPtr size);

        /// <summary>
        /// True when standard input was closed at start and the runtime then opened a program
        /// file (the exe or a dll) on descriptor 0: that is no input.
        /// </summary>
        private static bool IsProgramFile()
        {
            try
            {
                byte[] buffer = new byte[4096];
                int n = (int)readlink("/proc/self/fd/0", buffer, (IntPtr)buffer.Length);
                if (n <= 0)
                    return false;
                string target = System.Text.Encoding.UTF8.GetString(buffer, 0, n).ToLowerInvariant();
                return target.EndsWith(".exe") || target.EndsWith(".dll");
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool IsBackgroundOnTerminal()
        {
            try
            {
                return isatty(0) == 1 && tcgetpgrp(0) != getpgrp();
            }
            catch (Exception)
            {
                // Not on a Unix C library (Windows): nothing to check.
                return false;
            }
        }
    }
}
