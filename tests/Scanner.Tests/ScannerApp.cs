using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LorleTec.Obnevio.AccessControl.Scanner;
using Data = LorleTec.Obnevio.AccessControl.Scanner.Data;

namespace ScannerTests
{
    /// <summary>
    /// The ScannerService and Tornerel stand-in, run as its own process on a port of this test run;
    /// the local settings row and the Tornerel URL point at it.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        internal static readonly int Port = FreePort();
        internal static readonly string Folder = Path.Combine(ScannerApp.RepoRoot, "stubs", "ScannerServiceHost", "bin", "Debug", "net48");

        /// <summary>The sample barcodes it prints, by their description.</summary>
        internal readonly Dictionary<string, string> Barcodes = new Dictionary<string, string>();
        private readonly Process process;

        /// <summary>The one running now; a failed test may leave it to the next one to stop.</summary>
        private static StandIn running;

        static StandIn()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (running != null) running.Dispose(); };
        }

        /// <param name="fresh">Forget the scanners paired in earlier runs.</param>
        /// <param name="dataFile">Another data file than the shipped one.</param>
        internal StandIn(bool fresh = true, string dataFile = null)
        {
            if (running != null)
                running.Dispose();
            if (fresh)
                File.Delete(Path.Combine(Folder, "pairings.txt"));
            var lines = new List<string>();
            var ready = new ManualResetEventSlim();
            process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} {2}", Path.Combine(Folder, "ScannerServiceHost.exe"), Port, dataFile))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            running = this;
            process.OutputDataReceived += (s, e) =>
            {
                lock (lines) lines.Add(e.Data);
                if (e.Data != null && e.Data.Contains("Tornerel barcode")) ready.Set();
            };
            process.ErrorDataReceived += (s, e) => { lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            if (!ready.Wait(30000))
                throw new InvalidOperationException("The stand-in did not start: " + string.Join("\n", lines));
            lock (lines)
                foreach (string line in lines.SkipWhile(l => !l.StartsWith("Sample barcodes")).Skip(1))
                {
                    string[] parts = line.Trim().Split(new[] { "  " }, 2, StringSplitOptions.None);
                    Barcodes[parts[1]] = parts[0];
                }
        }

        /// <summary>The program's own service client, pointed at the stand-in.</summary>
        internal static LorleTec.Obnevio.AccessControl.Scanner.ScannerService.ScannerService Client()
        {
            return new LorleTec.Obnevio.AccessControl.Scanner.ScannerService.ScannerService { Url = "http://127.0.0.1:" + Port + "/live/ScannerService.asmx" };
        }

        internal string Barcode(string descriptionStart)
        {
            return Barcodes.First(b => b.Key.StartsWith(descriptionStart)).Value;
        }

        public void Dispose()
        {
            if (running == this)
                running = null;
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// Runs the program as Program.Main does, on a thread of the test process, from an empty local
    /// database, and drives its screens through their own controls and handlers.
    /// </summary>
    internal sealed class ScannerApp : IDisposable
    {
        internal static readonly string RepoRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));
        /// <summary>
        /// Main runs on one thread for the whole test run, as it would on the device: the reader
        /// posts its reads to the context of the thread that made it.
        /// </summary>
        private static readonly BlockingCollection<Action> mainRuns = new BlockingCollection<Action>();
        private static readonly ManualResetEventSlim mainEnded = new ManualResetEventSlim(true);

        /// <summary>
        /// The stand-in reader takes each line of standard input as a read; the tests write those
        /// lines here.
        /// </summary>
        private sealed class ReaderInput : TextReader
        {
            internal readonly BlockingCollection<string> Lines = new BlockingCollection<string>();

            public override string ReadLine()
            {
                return Lines.Take();
            }
        }

        private static readonly ReaderInput readerInput = new ReaderInput();

        static ScannerApp()
        {
            Console.SetIn(readerInput);
            var thread = new Thread(() =>
            {
                // The test runner's context must not stand in for the screens' own.
                SynchronizationContext.SetSynchronizationContext(null);
                pump = new Control();
                pump.CreateControl();
                created.Set();
                // Between runs the thread still answers the tests' calls.
                while (true)
                {
                    Action run;
                    if (mainRuns.TryTake(out run, 50))
                        run();
                    else
                        Application.DoEvents();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>A control of the screens' thread that lives across runs, to reach that thread.</summary>
        private static Control pump;
        private static readonly ManualResetEventSlim created = new ManualResetEventSlim();

        /// <summary>What ended Main with an exception, if anything did.</summary>
        internal Exception Failure;

        internal ScannerApp(Action prepareDatabase = null)
        {
            ResetDatabase();
            if (prepareDatabase != null) prepareDatabase();
            typeof(Tornerel).GetField("tornerelApiUrl", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, "http://127.0.0.1:" + StandIn.Port + "/tornerel/{0}");
            ServiceManager.Syncing = false;
            Program.pairScannerForm = null;
            Program.messageZoomForm = null;

            if (!mainEnded.Wait(60000))
                throw new TimeoutException("The program of the test before did not end.");
            mainEnded.Reset();
            mainRuns.Add(() =>
            {
                try
                {
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    Failure = e.InnerException;
                }
                finally
                {
                    mainEnded.Set();
                }
            });
            try
            {
                // Main creates PairScanner first and runs it last. Its Load, which pumps messages
                // itself, ends by starting a one-shot timer: its tick comes from the message loop.
                var loaded = new ManualResetEventSlim();
                WaitFor(() => Program.pairScannerForm != null);
                var loadTimer = (System.Windows.Forms.Timer)Program.pairScannerForm.GetType().GetField("LoadTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Program.pairScannerForm);
                loadTimer.Tick += (s, e) => loaded.Set();
                if (!loaded.Wait(60000))
                    throw new TimeoutException("PairScanner did not load.");
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>Empties the tables the program fills and points the settings row at the stand-in.</summary>
        internal static void ResetDatabase()
        {
            var connection = new SqlCeConnection(Data.ObjectsBase<Data.Scan>.ConnectionString);
            connection.Open();
            try
            {
                foreach (string table in new[] { "Scanners", "Gates", "Events", "Performances", "ScannerEvents", "ScannerPerformances", "Scans", "BarcodeScrambleKeyMatrices", "UnlimitedBarcodes" })
                    new SqlCeCommand("DELETE FROM " + table, connection).ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
            Data.ServiceSettings settings = Data.ServiceSettings.Get();
            settings.devServiceURL = "http://127.0.0.1:" + StandIn.Port + "/test/ScannerService.asmx";
            settings.prodServiceURL = "http://127.0.0.1:" + StandIn.Port + "/live/ScannerService.asmx";
            settings.connectToDev = false;
            Data.ServiceSettings.Update(settings);
        }

        internal static void WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    throw new TimeoutException("The screen did not reach the expected state.");
                Thread.Sleep(10);
            }
        }

        internal T Ui<T>(Func<T> read)
        {
            created.Wait();
            return (T)pump.Invoke(read);
        }

        internal void Ui(Action action)
        {
            created.Wait();
            pump.Invoke(action);
        }

        /// <summary>Scan's timer that clears a shown result.</summary>
        internal static System.Windows.Forms.Timer StatusClear()
        {
            return (System.Windows.Forms.Timer)typeof(Scan).GetField("statusClear", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Program.scanForm);
        }

        internal static T Control<T>(Form form, string field) where T : Control
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        internal string Text(Form form, string field)
        {
            return Ui(() => Control<Control>(form, field).Text);
        }

        internal void Type(Form form, string field, string text)
        {
            Ui(() => Control<Control>(form, field).Text = text);
        }

        /// <summary>
        /// Clicks a button or link without waiting, since a click may open a modal dialog; the
        /// result completes when the click's handler has returned.
        /// </summary>
        internal IAsyncResult Click(Form form, string field)
        {
            MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            return form.BeginInvoke((Action)(() => onClick.Invoke(Control<Control>(form, field), new object[] { EventArgs.Empty })));
        }

        /// <summary>Waits for a message box or the scanning mode dialog, answers it and returns its text.</summary>
        internal string Answer(DialogResult answer)
        {
            Form dialog = null;
            WaitFor(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible))) != null);
            string text = Ui(() =>
            {
                FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                return message != null ? (string)message.GetValue(dialog) : Control<Label>(dialog, "Message").Text;
            });
            dialog.BeginInvoke((Action)(() => dialog.DialogResult = answer));
            WaitFor(() => Ui(() => !dialog.Visible));
            return text;
        }

        internal bool IsShowingDialog()
        {
            return Ui(() => Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible));
        }

        /// <summary>Pairs on the live site with the stand-in's password and waits for Info.</summary>
        internal void Pair()
        {
            Type(Program.pairScannerForm, "Password", "1234");
            Click(Program.pairScannerForm, "Pair");
            Answer(DialogResult.OK);
            WaitFor(() => Ui(() => Program.infoForm.Visible));
            // Scan reads the online state from the scanner row, which the ping keeps; the sync that
            // Info starts with rewrites the row offline until the next ping.
            Thread.Sleep(1500);
            WaitFor(() => !ServiceManager.Syncing && Data.Scanner.GetByScannerUid(ScannerManager.ScannerUid).Online);
        }

        /// <summary>Stops the stand-in and waits until the ping has put the scanner offline.</summary>
        internal void GoOffline(StandIn server)
        {
            server.Dispose();
            WaitFor(() => Text(Program.scanForm, "ConnStatusText") == "Offline");
            WaitFor(() => !Data.Scanner.GetByScannerUid(ScannerManager.ScannerUid).Online);
        }

        /// <summary>Opens Configuration from Info and enters the password.</summary>
        internal void LogIn(string password)
        {
            Click(Program.infoForm, "Configuration");
            WaitFor(() => Ui(() => Program.configurationForm.Visible));
            Type(Program.configurationForm, "AdminPassword", password);
        }

        /// <summary>Opens Scan from Info, as Scan Tickets does.</summary>
        internal void OpenScan()
        {
            Click(Program.infoForm, "ScanTickets");
            WaitFor(() => Ui(() => Program.scanForm.Visible));
        }

        /// <summary>Types a barcode on Scan and presses Enter; returns the status text and message shown.</summary>
        internal string ScanTyped(string barcode)
        {
            return Ui(() =>
            {
                Control<TextBox>(Program.scanForm, "Barcode").Text = barcode;
                Program.scanForm.GetType().GetMethod("Barcode_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Program.scanForm, new object[] { null, new KeyPressEventArgs((char)Keys.Enter) });
                return Result();
            });
        }

        /// <summary>
        /// Has the stand-in reader read a barcode and waits until the read's handler has shown the
        /// result and emptied the barcode box, which it does after starting the clear timer;
        /// returns the status text and message shown.
        /// </summary>
        internal string ScanRead(string barcode)
        {
            Ui(() => Control<Label>(Program.scanForm, "BarcodeLabel").Text = "");
            readerInput.Lines.Add(barcode);
            WaitFor(() => Ui(() => Control<Label>(Program.scanForm, "BarcodeLabel").Text == "Barcode: #" + barcode
                && Control<TextBox>(Program.scanForm, "Barcode").Text == ""));
            return Ui(() => Result());
        }

        private static string Result()
        {
            return Control<Label>(Program.scanForm, "StatusText").Text + ": " + Control<Label>(Program.scanForm, "StatusMessage").Text;
        }

        internal bool WaitForMainToEnd()
        {
            return mainEnded.Wait(40000);
        }

        /// <summary>Stops the sync threads, closes the screens and waits for Main to return.</summary>
        public void Dispose()
        {
            if (!mainEnded.IsSet)
            {
                // Ends the ping and sync loops as AbortSync does, without touching threads that may
                // have ended already, and lets the ping finish its last round before the screens
                // close under it.
                foreach (string running in new[] { "connectionStateRunning", "syncDataRunning" })
                    typeof(Info).GetField(running, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
                Thread.Sleep(1500);
                Ui(() =>
                {
                    Program.CleanUp();
                    if (Program.pairScannerForm != null) Program.pairScannerForm.Close();
                });
            }
            // Closed inside a handler that pumps messages itself, the main form's quit message can
            // be taken by that inner pump; the loop then needs another.
            if (!mainEnded.Wait(5000))
                pump.BeginInvoke((Action)Application.ExitThread);
            mainEnded.Wait(20000);
            // Scan's status clear timer is none of its components, so closing Scan leaves it
            // running; a tick in the next run would pump that run's messages from inside its own.
            Ui(() =>
            {
                if (Program.scanForm != null)
                    StatusClear().Enabled = false;
            });
            if (Failure != null) throw new InvalidOperationException("Main ended with an exception.", Failure);
        }
    }
}
