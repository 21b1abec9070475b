using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public static class Program
    {
        /// <summary>
        /// Mutex or instance name used to detect a running copy; changing it lets an old and new
        /// build run side by side.
        /// </summary>
        private const string appName = "ObneVioAccessControl";
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The handler is attached before any form is created so errors thrown while building
            // the first form are also shown.
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

            using (AppExecutionManager appMgr = new AppExecutionManager(appName))
            {
                // A second launch exits quietly here without showing a form; the disposal of the
                // manager still runs via using.
                if (appMgr.IsFirstInstance)
                {
                    // PairScanner reads the stored scanner first; Info refreshes the Scan and
                    // ScannablePerformances screens, and Configuration reads Info.
                    pairScannerForm = new PairScanner();
                    scanForm = new Scan();
                    scannablePerformancesForm = new ScannablePerformances();
                    infoForm = new Info();
                    configurationForm = new Configuration();
                    messageZoomForm = new MessageZoom();
                    Application.Run(pairScannerForm);  
                }
            }       
        }

        private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            try
            {
                Exception e = (Exception)args.ExceptionObject;

                // The handler only reports the error; on this runtime the process still ends after
                // an unhandled exception.
                MessageBox.Show(e.Message);
                // The screen is unlocked after the message so the user is not left on a locked
                // device once the app goes down.
                Interop.LockScreen(false);
            }
            catch (System.Threading.ThreadAbortException)
            {
                //Ignore exception - arised while closing applicaation
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Starts true so that, until a sync succeeds, the app treats its local data as not yet
        /// synced.
        /// </summary>
        internal static bool LastSyncFailed = true;

        /// <summary>
        /// Where Info is opened from: after pairing it offers Scan Tickets, from Configuration only
        /// Back.
        /// </summary>
        public enum InfoSource
        {
            Pair,
            Configuration
        }

        internal static PairScanner pairScannerForm;
        internal static Info infoForm;
        internal static Scan scanForm;
        internal static Configuration configurationForm;
        internal static ScannablePerformances scannablePerformancesForm;
        internal static MessageZoom messageZoomForm;

        /// <summary>
        /// Nothing sets a signal picture, so the status picture boxes stay empty.
        /// </summary>
        internal static Image signalQualityImage;

        /// <summary>
        /// Set by Info.SyncData(true): the first sync brought the key matrices and the scanner.
        /// </summary>
        internal static bool isInitialSyncSuccessful;

        /// <summary>
        /// Closes the screens other than the one Application.Run shows; closing Scan releases the
        /// reader. The sync threads are left to the callers that started them.
        /// </summary>
        internal static void CleanUp()
        {
            Form[] forms = { messageZoomForm, scannablePerformancesForm, configurationForm, scanForm, infoForm };
            foreach (Form form in forms)
            {
                if (form != null && !form.IsDisposed)
                {
                    form.Close();
                    form.Dispose();
                }
            }
        }
    }
}
