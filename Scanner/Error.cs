using System;
using System.IO;
using System.Reflection;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Writes every handled error to Error.log beside the executable and to the console. It is
    /// called from worker threads too, so it never throws.
    /// </summary>
    public static class Error
    {
        private static readonly object logLock = new object();

        /// <summary>
        /// Network failures of the once-a-second ping are logged only when this is set.
        /// </summary>
        internal static bool IncludePingError = false;

        public static void HandleError(string place, Exception ex)
        {
            try
            {
                string line = string.Format("{0:s} {1}: {2}", DateTime.Now, place, ex);
                Console.Error.WriteLine(line);

                string path = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "Error.log");
                lock (logLock)
                {
                    File.AppendAllText(path, line + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
