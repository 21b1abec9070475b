/*
 * Wraps calls to the ScannerService web service. Each method creates a new proxy, points it at the
 * shared url with the shared timeout, makes one call and disposes the proxy. Sync,
 * GetSystemUIDByPassword, Validate, CheckForUpdates and Ping catch WebException and SoapException
 * and report failure through their return value: null, Guid.Empty or false, or a failed SyncResult
 * for a SOAP fault in Sync. Pair catches every exception and returns a failed PairResult. SetURL
 * and the Timeout setter change the static state that later calls use.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net;
using LorleTec.Obnevio.AccessControl.Scanner.ScannerService;
using LorleTec.Obnevio.AccessControl.Scanner.Data;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public class ServiceManager
    {
        private static bool ConnectToDev = ServiceSettings.Get().connectToDev;
        /// <summary>
        /// Read once when the class is first initialized, so later changes to ServiceSettings take
        /// effect only after SetURL is called.
        /// </summary>
        private static string url = ServiceSettings.Get().selectedServiceURL;
        /// <summary>
        /// In milliseconds (10000 is 10 seconds); used by every call except Ping.
        /// </summary>
        private static int timeout = 10000;
        /// <summary>
        /// Ping gets a shorter 5000 ms limit so a reachability check gives up sooner.
        /// </summary>
        private static int PingTimeout = 5000;
        /// <summary>
        /// No method in this class changes Syncing.
        /// </summary>
        internal static bool Syncing = false;
        internal static bool Pinging = false;

        /// <summary>
        /// Write-only; the new value reaches only proxies created after it is set.
        /// </summary>
        internal static int Timeout
        {
            set { timeout = value; }
        }

        internal static void SetURL()
        {
            ServiceSettings settings = ServiceSettings.Get();
            url = settings.selectedServiceURL;           
        }

        internal static PairResult Pair(Guid scannerUid, byte[] password)
        {
            PairResult pairResult = null;

            // The device's host name is sent along with the pairing request.
            string hostName = Dns.GetHostName();

            // The cursor reset below is reached because the catch takes every exception the call
            // can raise.
            Cursor.Current = Cursors.WaitCursor;

            using (ScannerService.ScannerService service = new ScannerService.ScannerService())
            {
                service.Url = url;
                service.Timeout = timeout;
                try
                {
                    pairResult = service.Pair(scannerUid, password, hostName);
                }
                catch (Exception ex)
                {
                    // A failed call of any kind becomes an unsuccessful PairResult that carries
                    // the exception text.
                    pairResult = new ScannerService.PairResult();
                    pairResult.Successful = false;
                    pairResult.Message = ex.Message;
                }
            }
            Cursor.Current = Cursors.Default;
           
            return pairResult;
        }

        internal static ScannerService.SyncResult Sync(Guid scannerUid, ScannerService.SyncScannerData data)
        {
            ScannerService.SyncResult syncResult = null;
            
            using (ScannerService.ScannerService service = new ScannerService.ScannerService())
            {
                service.Url = url;
                service.Timeout = timeout;
                try
                {                    
                    syncResult =  service.Sync(scannerUid, data);
                }
                catch (WebException ex)
                {
                    // The switch does nothing for Timeout or any other status, so every
                    // WebException leaves syncResult null.
                    switch (ex.Status)
                    {
                        case WebExceptionStatus.Timeout:
                            // API Not Available
                            break;
                    }
                }
                catch (System.Web.Services.Protocols.SoapException se)
                {
                    // syncResult is still null here because the fault came from the call before it
                    // could assign a value, so a new SyncResult is made to carry the fault
                    // message.
                    if (syncResult == null)
                    {
                        syncResult = new SyncResult();
                    }
                    syncResult.Successful = false;
                    syncResult.Message = se.Message;
                }
            }
            return syncResult;
        }

        internal static Guid GetSystemUIDByPassword(byte[] Password)
        {
            // If the call fails, Guid.Empty is returned, so callers must compare against it to
            // detect failure.
            Guid SystemUID = Guid.Empty;
            using (ScannerService.ScannerService service = new ScannerService.ScannerService())
            {                
                service.Url = url;
                service.Timeout = timeout;
                try
                {                    
                    SystemUID = service.GetSystemUIDByPassword(Password);
                }
                catch (WebException ex)
                {
                    switch (ex.Status)
                    {
                        case WebExceptionStatus.Timeout:
                            // API Not Available
                            break;
                    }
                }
                catch (System.Web.Services.Protocols.SoapException)
                {
                }
            }
            return SystemUID;
        }

        internal static ScannerService.ValidateResult Validate(Guid scannerUid, string barcode)
        {            
            ScannerService.ValidateResult validateResult = null;
            
            Cursor.Current = Cursors.WaitCursor;

            using (ScannerService.ScannerService service = new ScannerService.ScannerService())
            {                
            	service.Url = url;
                service.Timeout = timeout;
            	try
            	{
                    // The current local ticks are rebuilt with Unspecified kind so the value is
                    // serialized as plain wall-clock time without a local-zone offset.
                    DateTime now = new DateTime(DateTime.Now.Ticks, DateTimeKind.Unspecified);
            		validateResult = service.Validate(scannerUid, barcode, now);
            	}
            	catch (WebException ex)
            	{
            		switch (ex.Status)
            		{
            			case WebExceptionStatus.Timeout:
            				// API Not Available
            				break;
            		}
            	}
            	catch (System.Web.Services.Protocols.SoapException)
            	{
            	}
            	finally
            	{
            		// The finally block restores the cursor even when an exception type outside
            		// the two catches escapes.
            		Cursor.Current = Cursors.Default;
            	}
            }

            // Returns null if the call hit a WebException or SOAP fault.
            return validateResult;
        }

        internal static ScannerService.UpdateResult CheckForUpdates(Guid scannerUid, string version)
        {
            ScannerService.UpdateResult updateResult = null;

            using (ScannerService.ScannerService service = new ScannerService.ScannerService())
            {
                service.Url = url;
                service.Timeout = timeout;
                try
                {
                    updateResult = service.CheckForUpdates(scannerUid, version);
                }
                catch (WebException ex)
                {
                    switch (ex.Status)
                    {
                        case WebExceptionStatus.Timeout:
                            // API Not Available
                            break;
                    }
                }
                catch (System.Web.Services.Protocols.SoapException)
                {
                }
            }
            // Returns null when the update check fails on the network or with a SOAP fault.
            return updateResult;
        }

        internal static bool Ping()
        {
            bool pingResult = false;

            // Pinging stays true for the whole call and is cleared in the finally block, even if
            // an uncaught exception escapes.
            Pinging = true;
            using (ScannerService.ScannerService service = new ScannerService.ScannerService())
            {
                service.Url = url;
                service.Timeout = PingTimeout;
                try
                {
                    service.Ping();
                    // This line is reached only if Ping returns without throwing; no reply content
                    // is examined.
                    pingResult = true;
                }
                catch (WebException ex)
                {
                    switch (ex.Status)
                    {
                        case WebExceptionStatus.Timeout:
                            // API Not Available
                            break;
                    }
                }
                catch (System.Web.Services.Protocols.SoapException)
                {
                }
                finally
                {
                    Pinging = false;
                }
            }
            return pingResult;
        }
    }
}
