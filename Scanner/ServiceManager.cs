/*
 * Wraps each call to the ScannerService SOAP web service. Every method creates a fresh proxy,
 * points it at the shared url and timeout, makes one call and disposes the proxy. Network and SOAP
 * faults are logged through Error.HandleError and turned into a null, empty or failed result, so
 * callers must check what comes back. Pair and Validate show the wait cursor while the call runs,
 * and Ping sets Pinging for its duration.
 */
using System;

using LorleTec.Obnevio.AccessControl.Scanner.Data;
using LorleTec.Obnevio.AccessControl.Scanner.ScannerService;

namespace LorleTec.Obnevio.AccessControl.Scanner 
{
	public class ServiceManager
	{
		private static bool ConnectToDev = ServiceSettingsBase.Get().connectToDev;
		/// <summary>
		/// Read once when the class is first used; SetURL must be called after the selected URL
		/// changes, or calls keep going to the old address.
		/// </summary>
		private static string url = ServiceSettingsBase.Get().selectedServiceURL;
		/// <summary>
		/// Proxy timeouts are in milliseconds: 10 seconds for normal calls and 5 seconds for Ping.
		/// </summary>
		private static int timeout = 10000;
		private static int PingTimeout = 5000;

		internal static int Timeout { set { timeout = value; } }

		internal static void SetURL()
		{
			url = ServiceSettingsBase.Get().selectedServiceURL;
		}

		internal static PairResult Pair(Guid scannerUid, byte[] password)
		{
			PairResult result = null;

			// The host name is sent with the pairing request and is resolved before the wait
			// cursor appears.
			string hostName = System.Net.Dns.GetHostName();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			using (ScannerService.ScannerService service = new ScannerService.ScannerService())
			{
				service.Url = url;
				service.Timeout = timeout;

				try
				{
					result = service.Pair(scannerUid, password, hostName);
				}
				catch (Exception ex)
				{
					// Unlike the other calls, Pair catches every exception type and turns it into
					// a failed PairResult carrying the message instead of returning null.
					Error.HandleError("ServiceManager PairResult", ex);
					result = new PairResult { Successful = false, Message = ex.Message };
				}
			}

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

			return result;
		}

		internal static SyncResult Sync(Guid scannerUid, SyncScannerData data)
		{
			SyncResult result = null;

			using (ScannerService.ScannerService service = new ScannerService.ScannerService())
			{
				service.Url = url;
				service.Timeout = timeout;

				try
				{
					// The executing assembly's version goes to Sync_ByVersion together with the
					// data.
					string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
					result = service.Sync_ByVersion(scannerUid, data, version);
				}
				catch (System.Net.WebException webEx)
				{
					// A network failure returns null, while a SOAP fault returns a failed
					// SyncResult carrying the fault message.
					Error.HandleError("ServiceManager Sync", webEx);
				}
				catch (System.Web.Services.Protocols.SoapException ex)
				{
					Error.HandleError("ServiceManager Sync", ex);

					// result is still null at this point because the fault comes from the call
					// that would have assigned it, so a new SyncResult is created.
					if (result == null)
					{
						result = new SyncResult();
					}

					result.Successful = false;
					result.Message = ex.Message;
				}
			}

			return result;
		}

		internal static Guid GetSystemUIDByPassword(byte[] Password)
		{
			// Guid.Empty is returned when either caught exception type occurs.
			Guid result = Guid.Empty;

			using (ScannerService.ScannerService service = new ScannerService.ScannerService())
			{
				service.Url = url;
				service.Timeout = timeout;

				try
				{
					result = service.GetSystemUIDByPassword(Password);
				}
				catch (System.Net.WebException webEx)
				{
					Error.HandleError("ServiceManager GetSyncUIDByPassword", webEx);
				}
				catch (System.Web.Services.Protocols.SoapException ex)
				{
					Error.HandleError("ServiceManager GetSystemUIDByPassword", ex);
				}
			}

			return result;
		}

		internal static ValidateResult Validate(Guid scannerUid, string barcode)
		{
			ValidateResult result = null;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			using (ScannerService.ScannerService service = new ScannerService.ScannerService())
			{
				service.Url = url;
				service.Timeout = timeout;

				try
				{
					// The current local time is sent with the same ticks but with its Kind set to
					// Unspecified, together with the current ScannerManager.Mode.
					result = service.ValidateWithScannerMode(scannerUid, barcode, new DateTime(DateTime.Now.Ticks, DateTimeKind.Unspecified), ScannerManager.Mode);
				}				
                catch (System.Net.WebException webEx)
				{
					Error.HandleError("ServiceManager Validate", webEx);
				}
				catch (System.Web.Services.Protocols.SoapException ex)
				{
					Error.HandleError("ServiceManager Validate", ex);
				}
				finally
				{
					// The cursor is reset here even when an exception of a type other than the two
					// caught ones escapes the call.
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
			}

			return result;
		}

		internal static UpdateResult CheckForUpdates(Guid scannerUid, string version)
		{
			UpdateResult result = null;

			using (ScannerService.ScannerService service = new ScannerService.ScannerService())
			{
				service.Url = url;
				service.Timeout = timeout;

				try
				{
					result = service.CheckForUpdates(scannerUid, version);
				}
				catch (System.Net.WebException webEx)
				{
					Error.HandleError("ServiceManager CheckForUpdates", webEx);
				}
				catch (System.Web.Services.Protocols.SoapException ex)
				{
					Error.HandleError("ServiceManager CheckForUpdates", ex);
				}
			}

			return result;
		}

		internal static bool Syncing = false;

        internal static bool Pinging = false;

        internal static bool Ping()
		{
			bool result = false;
            // Pinging stays true from here until the finally block, so other code can see that a
            // ping is in progress.
            Pinging = true;
			using (ScannerService.ScannerService service = new ScannerService.ScannerService())
			{
				service.Url = url;
				service.Timeout = PingTimeout;

				try
				{
					service.Ping();
					result = true;
				}
				catch (System.Net.WebException webEx)
				{
					// Connection failures are logged only when Error.IncludePingError is set,
					// while SOAP faults are always logged; both make Ping return false.
					if( Error.IncludePingError )
						Error.HandleError("ServiceManager Ping", webEx);
				}
				catch (System.Web.Services.Protocols.SoapException ex)
				{
					Error.HandleError("ServiceManager Ping", ex);
				}
                finally
                {
                    Pinging = false;
                }
			}

			return result;
		}
	}
}
