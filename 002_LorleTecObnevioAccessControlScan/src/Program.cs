using System;
using System.Windows.Forms;
using System.Security.Permissions;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    static class Program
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
                    Application.Run(new PairScanner());  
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
    }
}
