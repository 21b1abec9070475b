/*
 * Client proxy for a SOAP web service used by access-control scanners, together with the
 * XML-serializable types its calls exchange. Each remote operation comes in two forms. The
 * synchronous form passes its arguments to Invoke and casts the first element of the returned
 * array. The Begin/End pair runs the same operation asynchronously, and every Begin call must be
 * matched by an End call with the returned IAsyncResult to obtain the result or see the failure.
 * The endpoint comes from the Url set in the constructor, and XmlSerializer handles the result and
 * data classes through their public properties and XmlInclude attributes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using LorleTec.Obnevio.AccessControl.Scanner;

namespace LorleTec.Obnevio.AccessControl.Scanner.ScannerService
{
	/// <summary>
	/// XmlInclude on ObjectBase lets the serializer accept ObjectBase, and through ObjectBase's own
	/// XmlInclude list its derived types, wherever a base type is declared in a message.
	/// </summary>
	[WebServiceBinding(Name = "ScannerServiceSoap", Namespace = "http://tempuri.org/")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlInclude(typeof(ObjectBase))]
	public class ScannerService : SoapHttpClientProtocol
	{
		public ScannerService()
		{
			// Default endpoint; assign Url on an instance before calling to target another server.
			Url = "http://scanner-service.example/scannerservice.asmx";
		}

		/// <summary>
		/// Wrapped literal style puts each argument in an element named after its parameter inside
		/// a wrapper named after the operation, so renaming a parameter changes the wire format.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/CheckForUpdates", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public UpdateResult CheckForUpdates(Guid scannerUid, string version)
		{
			// Argument order must match the parameter order declared above; index 0 of the result
			// array holds the operation's return value.
			object[] results = Invoke("CheckForUpdates", new object[] { scannerUid, version });
			return (UpdateResult)results[0];
		}

		/// <summary>
		/// Starts the call without blocking; callback runs on completion and asyncState is handed
		/// back through the IAsyncResult.
		/// </summary>
		public IAsyncResult BeginCheckForUpdates(Guid scannerUid, string version, AsyncCallback callback, object asyncState)
		{
			return BeginInvoke("CheckForUpdates", new object[] { scannerUid, version }, callback, asyncState);
		}

		public UpdateResult EndCheckForUpdates(IAsyncResult asyncResult)
		{
			// Waits for the call if it is still running and rethrows a SOAP fault or transport
			// error raised during it.
			object[] results = EndInvoke(asyncResult);
			return (UpdateResult)results[0];
		}

		/// <summary>
		/// The password bytes travel as a base64-encoded element.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/GetSystemUIDByPassword", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public Guid GetSystemUIDByPassword([XmlElement(DataType = "base64Binary")] byte[] password)
		{
			object[] results = Invoke("GetSystemUIDByPassword", new object[] { password });
			return (Guid)results[0];
		}

		/// <summary>
		/// Only the method name string links this to the synchronous declaration, so that spelling
		/// must match the operation name exactly.
		/// </summary>
		public IAsyncResult BeginGetSystemUIDByPassword(byte[] password, AsyncCallback callback, object asyncState)
		{
			return BeginInvoke("GetSystemUIDByPassword", new object[] { password }, callback, asyncState);
		}

		public Guid EndGetSystemUIDByPassword(IAsyncResult asyncResult)
		{
			object[] results = EndInvoke(asyncResult);
			return (Guid)results[0];
		}

		/// <summary>
		/// Sends the scanner id, password bytes and a name in one wrapped request.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/Pair", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public PairResult Pair(Guid scannerUid, [XmlElement(DataType = "base64Binary")] byte[] password, string scannerName)
		{
			object[] results = Invoke("Pair", new object[] { scannerUid, password, scannerName });
			return (PairResult)results[0];
		}

		public IAsyncResult BeginPair(Guid scannerUid, byte[] password, string scannerName, AsyncCallback callback, object asyncState)
		{
			return BeginInvoke("Pair", new object[] { scannerUid, password, scannerName }, callback, asyncState);
		}

		public PairResult EndPair(IAsyncResult asyncResult)
		{
			object[] results = EndInvoke(asyncResult);
			return (PairResult)results[0];
		}

		/// <summary>
		/// Sends the scanner id and a SyncScannerData object, which the serializer writes as nested
		/// elements.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/Sync", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public SyncResult Sync(Guid scannerUid, SyncScannerData data)
		{
			object[] results = Invoke("Sync", new object[] { scannerUid, data });
			return (SyncResult)results[0];
		}

		public IAsyncResult BeginSync(Guid scannerUid, SyncScannerData data, AsyncCallback callback, object asyncState)
		{
			return BeginInvoke("Sync", new object[] { scannerUid, data }, callback, asyncState);
		}

		public SyncResult EndSync(IAsyncResult asyncResult)
		{
			object[] results = EndInvoke(asyncResult);
			return (SyncResult)results[0];
		}

		/// <summary>
		/// Same as Sync plus a version string as a third element, answered with the same SyncResult
		/// type.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/Sync_ByVersion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public SyncResult Sync_ByVersion(Guid scannerUid, SyncScannerData data, string version)
		{
			object[] results = Invoke("Sync_ByVersion", new object[] { scannerUid, data, version });
			return (SyncResult)results[0];
		}

		public IAsyncResult BeginSync_ByVersion(Guid scannerUid, SyncScannerData data, string version, AsyncCallback callback, object asyncState)
		{
			return BeginInvoke("Sync_ByVersion", new object[] { scannerUid, data, version }, callback, asyncState);
		}

		public SyncResult EndSync_ByVersion(IAsyncResult asyncResult)
		{
			object[] results = EndInvoke(asyncResult);
			return (SyncResult)results[0];
		}

		/// <summary>
		/// The element for the time argument is named RequestDateTime with a capital R, exactly as
		/// the parameter is spelled.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/Validate", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ValidateResult Validate(Guid scannerUid, string barcode, DateTime RequestDateTime)
		{
			object[] results = Invoke("Validate", new object[] { scannerUid, barcode, RequestDateTime });
			return (ValidateResult)results[0];
		}

		public IAsyncResult BeginValidate(Guid scannerUid, string barcode, DateTime RequestDateTime, AsyncCallback callback, object asyncState)
		{
			return BeginInvoke("Validate", new object[] { scannerUid, barcode, RequestDateTime }, callback, asyncState);
		}

		public ValidateResult EndValidate(IAsyncResult asyncResult)
		{
			object[] results = EndInvoke(asyncResult);
			return (ValidateResult)results[0];
		}

		/// <summary>
		/// Extends Validate with an int scannerMode sent as a fourth element.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/ValidateWithScannerMode", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public ValidateResult ValidateWithScannerMode(Guid scannerUid, string barcode, DateTime RequestDateTime, int scannerMode)
		{
			object[] results = Invoke("ValidateWithScannerMode", new object[] { scannerUid, barcode, RequestDateTime, scannerMode });
			return (ValidateResult)results[0];
		}

		public IAsyncResult BeginValidateWithScannerMode(Guid scannerUid, string barcode, DateTime RequestDateTime, int scannerMode, AsyncCallback callback, object asyncState)
		{
			return BeginInvoke("ValidateWithScannerMode", new object[] { scannerUid, barcode, RequestDateTime, scannerMode }, callback, asyncState);
		}

		public ValidateResult EndValidateWithScannerMode(IAsyncResult asyncResult)
		{
			object[] results = EndInvoke(asyncResult);
			return (ValidateResult)results[0];
		}

		/// <summary>
		/// Takes no arguments and returns nothing; its only outcome is success or an exception from
		/// Invoke.
		/// </summary>
		[SoapDocumentMethod("http://tempuri.org/Ping", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void Ping()
		{
			// An empty array is passed because the operation has no parameters.
			Invoke("Ping", new object[0]);
		}

		public IAsyncResult BeginPing(AsyncCallback callback, object asyncState)
		{
			return BeginInvoke("Ping", new object[0], callback, asyncState);
		}

		public void EndPing(IAsyncResult asyncResult)
		{
			// The results are discarded, but calling this is still how a failure of the
			// asynchronous ping is observed.
			EndInvoke(asyncResult);
		}
	}
	/// <summary>
	/// Filled by XmlSerializer from the CheckForUpdates response via the public parameterless
	/// constructor and property setters.
	/// </summary>
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://tempuri.org/")]
	public class UpdateResult
	{
		/// <summary>
		/// Each property below reads and writes exactly one of these fields with no checks, so a
		/// missing element leaves the default value, false or null.
		/// </summary>
		private bool successfulField;

		private string messageField;

		private bool requiresUpdateField;

		private string updateUrlField;

		public bool Successful
		{
			get
			{
				return successfulField;
			}
			set
			{
				successfulField = value;
			}
		}

		public string Message
		{
			get
			{
				return messageField;
			}
			set
			{
				messageField = value;
			}
		}

		public bool RequiresUpdate
		{
			get
			{
				return requiresUpdateField;
			}
			set
			{
				requiresUpdateField = value;
			}
		}

		public string UpdateUrl
		{
			get
			{
				return updateUrlField;
			}
			set
			{
				updateUrlField = value;
			}
		}
	}
	/// <summary>
	/// Has no members; its XmlInclude list names the derived types the serializer recognises when
	/// an element's xsi:type attribute names one of them.
	/// </summary>
	[XmlInclude(typeof(BarcodeScrambleKeyMatrix))]
	[XmlInclude(typeof(AccessControlScannerPerformanceBase))]
	[XmlInclude(typeof(UnlimitedBarcode))]
	[XmlInclude(typeof(BarcodeScrambleKeyMatrixBase))]
	[XmlInclude(typeof(EventBase))]
	[XmlInclude(typeof(Event))]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://tempuri.org/")]
	[XmlInclude(typeof(AccessControlScannerPerformance))]
	[XmlInclude(typeof(UnlimitedBarcodeBase))]
	[XmlInclude(typeof(PerformanceBase))]
	[XmlInclude(typeof(Performance))]
	[XmlInclude(typeof(GateBase))]
	[XmlInclude(typeof(Gate))]
	[XmlInclude(typeof(AccessControlScannerBase))]
	[XmlInclude(typeof(AccessControlScanner))]
	[XmlInclude(typeof(AccessControlScannerEventBase))]
	[XmlInclude(typeof(AccessControlScannerEvent))]
	public class ObjectBase
	{
	}
	/// <summary>
	/// Adds no members of its own; its data comes from GateBase.
	/// </summary>
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://tempuri.org/")]
	public class Gate : GateBase
	{
	}
	/// <summary>
	/// Adds no members of its own; its data comes from AccessControlScannerBase.
	/// </summary>
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://tempuri.org/")]
	[DesignerCategory("code")]
	public class AccessControlScanner : AccessControlScannerBase
	{
	}
}
