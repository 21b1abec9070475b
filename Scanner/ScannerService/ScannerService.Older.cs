/*
 * Client proxy for the scanner's SOAP web service: each of the six remote operations has a
 * blocking method and a Begin/End pair, and all three forms hand the same operation name and the
 * same argument order to the SoapHttpClientProtocol base. The base class serializes the argument
 * array with XmlSerializer into a wrapped, literal SOAP document request, posts it to Url, and
 * returns the response values as an object array whose first element the proxy casts to the
 * declared return type. The remaining classes are property bags that XmlSerializer fills from, and
 * writes to, XML elements of the same names. ObjectBase's XmlInclude list tells the serializer
 * which derived classes may appear where a base class is declared. Between calls the proxy
 * instance holds only its connection settings, such as Url.
 */
namespace LorleTec.Obnevio.AccessControl.Scanner.ScannerService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The debugger steps over these members, and the "code" designer category makes the designer
    /// open the class as code. The binding name and namespace must match the service description.
    /// The XmlInclude for ObjectBase lets any message carry the derived classes that ObjectBase
    /// lists.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ScannerServiceSoap", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObjectBase))]
    public class ScannerService : System.Web.Services.Protocols.SoapHttpClientProtocol {
                
        /// <summary>
        /// Only the endpoint is set here, so timeout, credentials and proxy settings keep the base
        /// class defaults. Each call reads Url when it is sent, so a caller can point one instance
        /// at another server by assigning Url before calling.
        /// </summary>
        public ScannerService() {
            // Url is fixed when the instance is built. A different server needs Url to be set
            // again after construction.
            this.Url = "http://scanner-service.example/scannerservice.asmx";
        }
        
        /// <summary>
        /// The attribute supplies the SOAPAction header and the request and response namespaces.
        /// Wrapped style puts the arguments inside one element named after the operation, with one
        /// child per parameter, and each child takes the C# parameter name. Literal use follows the
        /// schema with no SOAP encoding. Renaming a parameter therefore changes the XML the server
        /// receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckForUpdates", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateResult CheckForUpdates(System.Guid scannerUid, string version) {
            // Invoke finds this method's attribute metadata by the name string, so the string must
            // stay equal to the C# method name. The array must follow the parameter order. The
            // calling thread blocks until the response arrives or the timeout passes. A SOAP fault
            // surfaces as SoapException, and a network failure as WebException.
            object[] results = this.Invoke("CheckForUpdates", new object[] {
                        scannerUid,
                        version});
            // With no out or ref parameters, index 0 holds the deserialized return element, which
            // the cast turns back into UpdateResult.
            return ((UpdateResult)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking and returns at once. The callback runs when the
        /// response or an error arrives. asyncState reaches the callback unchanged through
        /// IAsyncResult.AsyncState.
        /// </summary>
        public System.IAsyncResult BeginCheckForUpdates(System.Guid scannerUid, string version, System.AsyncCallback callback, object asyncState) {
            // The operation name and the argument order must match CheckForUpdates exactly,
            // because both paths go through the same metadata lookup.
            return this.BeginInvoke("CheckForUpdates", new object[] {
                        scannerUid,
                        version}, callback, asyncState);
        }
        
        /// <summary>
        /// Needs the IAsyncResult that BeginCheckForUpdates returned. If the request is still
        /// running it blocks until the request completes. Faults and transport errors are thrown
        /// here, not from the Begin call, so skipping End hides failures.
        /// </summary>
        public UpdateResult EndCheckForUpdates(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateResult)(results[0]));
        }
        
        /// <summary>
        /// The byte array travels as base64Binary, which means base64 text inside the password
        /// element rather than raw bytes. The reply is read back as a Guid.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSystemUIDByPassword", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid GetSystemUIDByPassword([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] password) {
            // The password is the only argument, so the array has one element.
            object[] results = this.Invoke("GetSystemUIDByPassword", new object[] {
                        password});
            // results[0] holds a boxed Guid, and the cast unboxes it. The Guid is parsed from the
            // response element's text.
            return ((System.Guid)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of GetSystemUIDByPassword, with the same single base64 password
        /// argument.
        /// </summary>
        public System.IAsyncResult BeginGetSystemUIDByPassword(byte[] password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetSystemUIDByPassword", new object[] {
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the request finishes and rethrows any fault from the request
        /// BeginGetSystemUIDByPassword started.
        /// </summary>
        public System.Guid EndGetSystemUIDByPassword(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        /// <summary>
        /// Three arguments go out in this order: the scanner's Guid, the password as base64 text,
        /// and the scanner name as a string. Their element names come from these parameter names.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Pair", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PairResult Pair(System.Guid scannerUid, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] password, string scannerName) {
            // The array order scannerUid, password, scannerName must match the parameter order.
            // Swapping two entries would put values under the wrong element names.
            object[] results = this.Invoke("Pair", new object[] {
                        scannerUid,
                        password,
                        scannerName});
            // The response is cast to PairResult, whose shape XmlSerializer derives from that
            // class's public properties.
            return ((PairResult)(results[0]));
        }
        
        /// <summary>
        /// Starts the Pair request asynchronously with the same three arguments. The caller must
        /// later pass the returned IAsyncResult to EndPair.
        /// </summary>
        public System.IAsyncResult BeginPair(System.Guid scannerUid, byte[] password, string scannerName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Pair", new object[] {
                        scannerUid,
                        password,
                        scannerName}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the Pair request finishes and rethrows any SOAP fault or network error from
        /// it.
        /// </summary>
        public PairResult EndPair(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PairResult)(results[0]));
        }
        
        /// <summary>
        /// Sends the scanner's Guid and one SyncScannerData object. XmlSerializer serializes the
        /// whole object graph into the request, so request size and time grow with the data put
        /// into it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Sync", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SyncResult Sync(System.Guid scannerUid, SyncScannerData data) {
            // The data object is serialized when Invoke runs. Changes made to it after Invoke
            // returns do not reach the server.
            object[] results = this.Invoke("Sync", new object[] {
                        scannerUid,
                        data});
            // The response element is deserialized into a new SyncResult instance, and the cast
            // hands it back.
            return ((SyncResult)(results[0]));
        }
        
        /// <summary>
        /// Starts the Sync request asynchronously. The SyncScannerData object should stay unchanged
        /// until the request has been sent.
        /// </summary>
        public System.IAsyncResult BeginSync(System.Guid scannerUid, SyncScannerData data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Sync", new object[] {
                        scannerUid,
                        data}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the Sync request finishes and rethrows its faults, so callers detect a
        /// failed Sync only here.
        /// </summary>
        public SyncResult EndSync(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SyncResult)(results[0]));
        }
        
        /// <summary>
        /// Sends the scanner's Guid, the scanned barcode string, and a timestamp. The timestamp's
        /// element is named RequestDateTime with a capital R because wrapped style copies parameter
        /// names verbatim. XmlSerializer writes the DateTime as xs:dateTime, and the value's Kind
        /// decides whether a time-zone offset is written.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Validate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ValidateResult Validate(System.Guid scannerUid, string barcode, System.DateTime RequestDateTime) {
            // The array order scannerUid, barcode, RequestDateTime must match the parameter order.
            // The barcode string is sent as given, with no check here on its length or content.
            object[] results = this.Invoke("Validate", new object[] {
                        scannerUid,
                        barcode,
                        RequestDateTime});
            // The reply is cast to ValidateResult, described further down.
            return ((ValidateResult)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of Validate with the same three arguments, so a scan can start without
        /// blocking the calling thread.
        /// </summary>
        public System.IAsyncResult BeginValidate(System.Guid scannerUid, string barcode, System.DateTime RequestDateTime, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Validate", new object[] {
                        scannerUid,
                        barcode,
                        RequestDateTime}, callback, asyncState);
        }
        
        /// <summary>
        /// Blocks until the Validate request finishes. Faults and timeouts are thrown here, so a
        /// caller that needs an offline fallback must catch them around this call.
        /// </summary>
        public ValidateResult EndValidate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ValidateResult)(results[0]));
        }
        
        /// <summary>
        /// Takes no arguments and returns nothing. Reaching the end without an exception is the
        /// only sign that the service answered.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Ping", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Ping() {
            // An empty argument array sends an operation element with no children. The array
            // Invoke returns is discarded.
            this.Invoke("Ping", new object[0]);
        }
        
        /// <summary>
        /// Starts the Ping request without blocking.
        /// </summary>
        public System.IAsyncResult BeginPing(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Ping", new object[0], callback, asyncState);
        }
        
        /// <summary>
        /// No result comes back, but End is still needed to complete the call and to observe any
        /// error from it.
        /// </summary>
        public void EndPing(System.IAsyncResult asyncResult) {
            // Discarding the return value is deliberate. Only an exception carries information
            // here.
            this.EndInvoke(asyncResult);
        }
    }
    
    /// <summary>
    /// Response type of CheckForUpdates. XmlSerializer fills each property from the element of the
    /// same name. A missing element leaves the default, false or null, and an unknown element is
    /// ignored.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class UpdateResult {
        
        /// <summary>
        /// Backing field for Successful. It defaults to false, so a response without that element
        /// reads as unsuccessful.
        /// </summary>
        private bool successfulField;
        
        private string messageField;
        
        private bool requiresUpdateField;
        
        private string updateUrlField;
        
        /// <summary>
        /// XmlSerializer reads and writes only public properties with both get and set, so every
        /// field here goes through its property.
        /// </summary>
        public bool Successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
        
        /// <summary>
        /// Message is a string and stays null when the element is absent, so callers should allow
        /// for null before showing it.
        /// </summary>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <summary>
        /// RequiresUpdate stays false unless the response sets it, so a sparse response never asks
        /// for an update.
        /// </summary>
        public bool RequiresUpdate {
            get {
                return this.requiresUpdateField;
            }
            set {
                this.requiresUpdateField = value;
            }
        }
        
        /// <summary>
        /// UpdateUrl is taken as sent; nothing here checks its form or whether it is present when
        /// RequiresUpdate is true.
        /// </summary>
        public string UpdateUrl {
            get {
                return this.updateUrlField;
            }
            set {
                this.updateUrlField = value;
            }
        }
    }
    
    /// <summary>
    /// Response type of Validate. It carries Successful, Message and PricingCode. Absent elements
    /// leave false or null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ValidateResult {
        
        private bool successfulField;
        
        private string messageField;
        
        private string pricingCodeField;
        
        /// <summary>
        /// Defaults to false, so a reply missing this element counts as a failed validation.
        /// </summary>
        public bool Successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
        
        /// <summary>
        /// Null when the service sends no message.
        /// </summary>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <summary>
        /// A plain string with no parsing here. Null when absent.
        /// </summary>
        public string PricingCode {
            get {
                return this.pricingCodeField;
            }
            set {
                this.pricingCodeField = value;
            }
        }
    }

    /// <summary>
    /// The XmlInclude list names every derived class the serializer may meet where ObjectBase is
    /// declared. It writes or reads xsi:type to choose the class. A new derived class missing from
    /// this list makes XmlSerializer throw InvalidOperationException when it meets one. ObjectBase
    /// has no members and serves only as this common root.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScannerPerformanceBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnlimitedBarcode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BarcodeScrambleKeyMatrixBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BarcodeScrambleKeyMatrix))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EventBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Event))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Performance))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GateBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Gate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScannerBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScanner))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScannerEventBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScannerEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PerformanceBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScannerPerformance))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnlimitedBarcodeBase))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ObjectBase {
    }
    
    /// <summary>
    /// The XmlInclude for Performance lets a value declared as PerformanceBase carry the derived
    /// Performance type through xsi:type.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Performance))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class PerformanceBase : ObjectBase {
        
        /// <summary>
        /// These fields back the properties below. XmlSerializer writes elements in declaration
        /// order, base-class members first, so reordering properties changes the XML sent.
        /// </summary>
        private int performanceIdField;
        
        /// <summary>
        /// Audit timestamp. An absent DateTime element leaves DateTime.MinValue rather than null,
        /// because DateTime is a value type.
        /// </summary>
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        private int eventIdField;
        
        private int promoterIdField;
        
        private int boxOfficeIdField;
        
        private int venueIdField;
        
        private int seatMapIdField;
        
        /// <summary>
        /// Absent booleans deserialize as false, so false cannot be told apart from missing.
        /// </summary>
        private bool isPackageField;
        
        private string nameField;
        
        private string codeField;
        
        private string keywordsField;
        
        private System.DateTime startDateField;
        
        private System.DateTime endDateField;
        
        private System.DateTime salesStartDateField;
        
        private System.DateTime salesEndDateField;
        
        private string descriptionField;
        
        private string informationBoxField;
        
        private int imageId1Field;
        
        private int imageId2Field;
        
        private int maxTicketsPerBasketField;
        
        private int performanceStatusIdField;
        
        private int ticketReserveMinutesField;
        
        private int inventoryAlertThresholdField;
        
        private string alertEmailField;
        
        private bool printTicketsField;
        
        private bool printSeparateTicketForEachDayField;
        
        private bool printSeparateTicketForEachPerformanceField;
        
        private int ticketPricePrintingOptionIdField;
        
        private string ticketPricePrintingOptionOtherField;
        
        private int waterMarkImageIdField;
        
        /// <summary>
        /// The ticket copy settings come as eight groups of four strings: text, font, size and
        /// style. Size is a string, so whoever reads it has to parse it.
        /// </summary>
        private string ticketCopy1TextField;
        
        private string ticketCopy1FontField;
        
        private string ticketCopy1FontSizeField;
        
        private string ticketCopy1FontStyleField;
        
        private string ticketCopy2TextField;
        
        private string ticketCopy2FontField;
        
        private string ticketCopy2FontSizeField;
        
        private string ticketCopy2FontStyleField;
        
        private string ticketCopy3TextField;
        
        private string ticketCopy3FontField;
        
        private string ticketCopy3FontSizeField;
        
        private string ticketCopy3FontStyleField;
        
        private string ticketCopy4TextField;
        
        private string ticketCopy4FontField;
        
        private string ticketCopy4FontSizeField;
        
        private string ticketCopy4FontStyleField;
        
        private string ticketCopy5TextField;
        
        private string ticketCopy5FontField;
        
        private string ticketCopy5FontSizeField;
        
        private string ticketCopy5FontStyleField;
        
        private string ticketCopy6TextField;
        
        private string ticketCopy6FontField;
        
        private string ticketCopy6FontSizeField;
        
        private string ticketCopy6FontStyleField;
        
        private string ticketCopy7TextField;
        
        private string ticketCopy7FontField;
        
        private string ticketCopy7FontSizeField;
        
        private string ticketCopy7FontStyleField;
        
        private string ticketCopy8TextField;
        
        private string ticketCopy8FontField;
        
        private string ticketCopy8FontSizeField;
        
        private string ticketCopy8FontStyleField;
        
        private int imageMapImageIdField;
        
        private int seatsAvailableField;
        
        private string boxOfficeInformationBoxField;
        
        private int gateIdField;
        
        private bool requireTicketHolderNameField;
        
        private int printAtHomeHeaderImageIdField;
        
        private int printAtHomeBodyImageIdField;
        
        private bool useEventDescriptionField;
        
        private bool deletedField;
        
        private int copyPerformanceIdField;
        
        /// <summary>
        /// The time zone arrives as a free-form string, and nothing here parses or checks it.
        /// </summary>
        private string venueTimeZoneField;
        
        private bool allowMultiDayScansField;
        
        /// <summary>
        /// Id of this performance. A missing element leaves 0, so 0 cannot be told apart from
        /// absent.
        /// </summary>
        public int PerformanceId {
            get {
                return this.performanceIdField;
            }
            set {
                this.performanceIdField = value;
            }
        }
        
        /// <summary>
        /// Must stay a DateTime so that xs:dateTime values from the service still deserialize.
        /// Changing the type would make reading the response throw.
        /// </summary>
        public System.DateTime CreatedDts {
            get {
                return this.createdDtsField;
            }
            set {
                this.createdDtsField = value;
            }
        }
        
        public int CreatedUserId {
            get {
                return this.createdUserIdField;
            }
            set {
                this.createdUserIdField = value;
            }
        }
        
        public System.DateTime LastModifiedDts {
            get {
                return this.lastModifiedDtsField;
            }
            set {
                this.lastModifiedDtsField = value;
            }
        }
        
        public int LastModifiedUserId {
            get {
                return this.lastModifiedUserIdField;
            }
            set {
                this.lastModifiedUserIdField = value;
            }
        }
        
        /// <summary>
        /// Foreign keys like this one are plain ints. Nothing here checks that the referenced
        /// records exist.
        /// </summary>
        public int EventId {
            get {
                return this.eventIdField;
            }
            set {
                this.eventIdField = value;
            }
        }
        
        public int PromoterId {
            get {
                return this.promoterIdField;
            }
            set {
                this.promoterIdField = value;
            }
        }
        
        public int BoxOfficeId {
            get {
                return this.boxOfficeIdField;
            }
            set {
                this.boxOfficeIdField = value;
            }
        }
        
        public int VenueId {
            get {
                return this.venueIdField;
            }
            set {
                this.venueIdField = value;
            }
        }
        
        public int SeatMapId {
            get {
                return this.seatMapIdField;
            }
            set {
                this.seatMapIdField = value;
            }
        }
        
        public bool IsPackage {
            get {
                return this.isPackageField;
            }
            set {
                this.isPackageField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public string Keywords {
            get {
                return this.keywordsField;
            }
            set {
                this.keywordsField = value;
            }
        }
        
        /// <summary>
        /// StartDate and EndDate are independent values, and nothing here checks that EndDate falls
        /// after StartDate.
        /// </summary>
        public System.DateTime StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        public System.DateTime EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        public System.DateTime SalesStartDate {
            get {
                return this.salesStartDateField;
            }
            set {
                this.salesStartDateField = value;
            }
        }
        
        public System.DateTime SalesEndDate {
            get {
                return this.salesEndDateField;
            }
            set {
                this.salesEndDateField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string InformationBox {
            get {
                return this.informationBoxField;
            }
            set {
                this.informationBoxField = value;
            }
        }
        
        public int ImageId1 {
            get {
                return this.imageId1Field;
            }
            set {
                this.imageId1Field = value;
            }
        }
        
        public int ImageId2 {
            get {
                return this.imageId2Field;
            }
            set {
                this.imageId2Field = value;
            }
        }
        
        public int MaxTicketsPerBasket {
            get {
                return this.maxTicketsPerBasketField;
            }
            set {
                this.maxTicketsPerBasketField = value;
            }
        }
        
        public int PerformanceStatusId {
            get {
                return this.performanceStatusIdField;
            }
            set {
                this.performanceStatusIdField = value;
            }
        }
        
        public int TicketReserveMinutes {
            get {
                return this.ticketReserveMinutesField;
            }
            set {
                this.ticketReserveMinutesField = value;
            }
        }
        
        public int InventoryAlertThreshold {
            get {
                return this.inventoryAlertThresholdField;
            }
            set {
                this.inventoryAlertThresholdField = value;
            }
        }
        
        public string AlertEmail {
            get {
                return this.alertEmailField;
            }
            set {
                this.alertEmailField = value;
            }
        }
        
        public bool PrintTickets {
            get {
                return this.printTicketsField;
            }
            set {
                this.printTicketsField = value;
            }
        }
        
        public bool PrintSeparateTicketForEachDay {
            get {
                return this.printSeparateTicketForEachDayField;
            }
            set {
                this.printSeparateTicketForEachDayField = value;
            }
        }
        
        public bool PrintSeparateTicketForEachPerformance {
            get {
                return this.printSeparateTicketForEachPerformanceField;
            }
            set {
                this.printSeparateTicketForEachPerformanceField = value;
            }
        }
        
        public int TicketPricePrintingOptionId {
            get {
                return this.ticketPricePrintingOptionIdField;
            }
            set {
                this.ticketPricePrintingOptionIdField = value;
            }
        }
        
        public string TicketPricePrintingOptionOther {
            get {
                return this.ticketPricePrintingOptionOtherField;
            }
            set {
                this.ticketPricePrintingOptionOtherField = value;
            }
        }
        
        public int WaterMarkImageId {
            get {
                return this.waterMarkImageIdField;
            }
            set {
                this.waterMarkImageIdField = value;
            }
        }
        
        /// <summary>
        /// First of the eight copy groups. The numbered property names are also the element names,
        /// so renaming one breaks matching with the service's XML.
        /// </summary>
        public string TicketCopy1Text {
            get {
                return this.ticketCopy1TextField;
            }
            set {
                this.ticketCopy1TextField = value;
            }
        }
        
        public string TicketCopy1Font {
            get {
                return this.ticketCopy1FontField;
            }
            set {
                this.ticketCopy1FontField = value;
            }
        }
        
        /// <summary>
        /// Font size stays a string here, as the service defines it.
        /// </summary>
        public string TicketCopy1FontSize {
            get {
                return this.ticketCopy1FontSizeField;
            }
            set {
                this.ticketCopy1FontSizeField = value;
            }
        }
        
        public string TicketCopy1FontStyle {
            get {
                return this.ticketCopy1FontStyleField;
            }
            set {
                this.ticketCopy1FontStyleField = value;
            }
        }
        
        public string TicketCopy2Text {
            get {
                return this.ticketCopy2TextField;
            }
            set {
                this.ticketCopy2TextField = value;
            }
        }
        
        public string TicketCopy2Font {
            get {
                return this.ticketCopy2FontField;
            }
            set {
                this.ticketCopy2FontField = value;
            }
        }
        
        public string TicketCopy2FontSize {
            get {
                return this.ticketCopy2FontSizeField;
            }
            set {
                this.ticketCopy2FontSizeField = value;
            }
        }
        
        public string TicketCopy2FontStyle {
            get {
                return this.ticketCopy2FontStyleField;
            }
            set {
                this.ticketCopy2FontStyleField = value;
            }
        }
        
        public string TicketCopy3Text {
            get {
                return this.ticketCopy3TextField;
            }
            set {
                this.ticketCopy3TextField = value;
            }
        }
        
        public string TicketCopy3Font {
            get {
                return this.ticketCopy3FontField;
            }
            set {
                this.ticketCopy3FontField = value;
            }
        }
        
        public string TicketCopy3FontSize {
            get {
                return this.ticketCopy3FontSizeField;
            }
            set {
                this.ticketCopy3FontSizeField = value;
            }
        }
        
        public string TicketCopy3FontStyle {
            get {
                return this.ticketCopy3FontStyleField;
            }
            set {
                this.ticketCopy3FontStyleField = value;
            }
        }
        
        public string TicketCopy4Text {
            get {
                return this.ticketCopy4TextField;
            }
            set {
                this.ticketCopy4TextField = value;
            }
        }
        
        public string TicketCopy4Font {
            get {
                return this.ticketCopy4FontField;
            }
            set {
                this.ticketCopy4FontField = value;
            }
        }
        
        public string TicketCopy4FontSize {
            get {
                return this.ticketCopy4FontSizeField;
            }
            set {
                this.ticketCopy4FontSizeField = value;
            }
        }
        
        public string TicketCopy4FontStyle {
            get {
                return this.ticketCopy4FontStyleField;
            }
            set {
                this.ticketCopy4FontStyleField = value;
            }
        }
        
        public string TicketCopy5Text {
            get {
                return this.ticketCopy5TextField;
            }
            set {
                this.ticketCopy5TextField = value;
            }
        }
        
        public string TicketCopy5Font {
            get {
                return this.ticketCopy5FontField;
            }
            set {
                this.ticketCopy5FontField = value;
            }
        }
        
        public string TicketCopy5FontSize {
            get {
                return this.ticketCopy5FontSizeField;
            }
            set {
                this.ticketCopy5FontSizeField = value;
            }
        }
        
        public string TicketCopy5FontStyle {
            get {
                return this.ticketCopy5FontStyleField;
            }
            set {
                this.ticketCopy5FontStyleField = value;
            }
        }
        
        public string TicketCopy6Text {
            get {
                return this.ticketCopy6TextField;
            }
            set {
                this.ticketCopy6TextField = value;
            }
        }
        
        public string TicketCopy6Font {
            get {
                return this.ticketCopy6FontField;
            }
            set {
                this.ticketCopy6FontField = value;
            }
        }
        
        public string TicketCopy6FontSize {
            get {
                return this.ticketCopy6FontSizeField;
            }
            set {
                this.ticketCopy6FontSizeField = value;
            }
        }
        
        public string TicketCopy6FontStyle {
            get {
                return this.ticketCopy6FontStyleField;
            }
            set {
                this.ticketCopy6FontStyleField = value;
            }
        }
        
        public string TicketCopy7Text {
            get {
                return this.ticketCopy7TextField;
            }
            set {
                this.ticketCopy7TextField = value;
            }
        }
        
        public string TicketCopy7Font {
            get {
                return this.ticketCopy7FontField;
            }
            set {
                this.ticketCopy7FontField = value;
            }
        }
        
        public string TicketCopy7FontSize {
            get {
                return this.ticketCopy7FontSizeField;
            }
            set {
                this.ticketCopy7FontSizeField = value;
            }
        }
        
        public string TicketCopy7FontStyle {
            get {
                return this.ticketCopy7FontStyleField;
            }
            set {
                this.ticketCopy7FontStyleField = value;
            }
        }
        
        public string TicketCopy8Text {
            get {
                return this.ticketCopy8TextField;
            }
            set {
                this.ticketCopy8TextField = value;
            }
        }
        
        public string TicketCopy8Font {
            get {
                return this.ticketCopy8FontField;
            }
            set {
                this.ticketCopy8FontField = value;
            }
        }
        
        public string TicketCopy8FontSize {
            get {
                return this.ticketCopy8FontSizeField;
            }
            set {
                this.ticketCopy8FontSizeField = value;
            }
        }
        
        public string TicketCopy8FontStyle {
            get {
                return this.ticketCopy8FontStyleField;
            }
            set {
                this.ticketCopy8FontStyleField = value;
            }
        }
        
        /// <summary>
        /// Integer image reference. A missing element leaves 0.
        /// </summary>
        public int ImageMapImageId {
            get {
                return this.imageMapImageIdField;
            }
            set {
                this.imageMapImageIdField = value;
            }
        }
        
        /// <summary>
        /// A snapshot value from the time of serialization. Nothing here updates it.
        /// </summary>
        public int SeatsAvailable {
            get {
                return this.seatsAvailableField;
            }
            set {
                this.seatsAvailableField = value;
            }
        }
        
        public string BoxOfficeInformationBox {
            get {
                return this.boxOfficeInformationBoxField;
            }
            set {
                this.boxOfficeInformationBoxField = value;
            }
        }
        
        /// <summary>
        /// Gate link of the performance, as an int. A missing element leaves 0.
        /// </summary>
        public int GateId {
            get {
                return this.gateIdField;
            }
            set {
                this.gateIdField = value;
            }
        }
        
        public bool RequireTicketHolderName {
            get {
                return this.requireTicketHolderNameField;
            }
            set {
                this.requireTicketHolderNameField = value;
            }
        }
        
        public int PrintAtHomeHeaderImageId {
            get {
                return this.printAtHomeHeaderImageIdField;
            }
            set {
                this.printAtHomeHeaderImageIdField = value;
            }
        }
        
        public int PrintAtHomeBodyImageId {
            get {
                return this.printAtHomeBodyImageIdField;
            }
            set {
                this.printAtHomeBodyImageIdField = value;
            }
        }
        
        public bool UseEventDescription {
            get {
                return this.useEventDescriptionField;
            }
            set {
                this.useEventDescriptionField = value;
            }
        }
        
        /// <summary>
        /// A deleted flag carried as data. Nothing here filters deleted performances out.
        /// </summary>
        public bool Deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
        
        public int CopyPerformanceId {
            get {
                return this.copyPerformanceIdField;
            }
            set {
                this.copyPerformanceIdField = value;
            }
        }
        
        /// <summary>
        /// Property over the free-form time-zone string described above.
        /// </summary>
        public string VenueTimeZone {
            get {
                return this.venueTimeZoneField;
            }
            set {
                this.venueTimeZoneField = value;
            }
        }
        
        /// <summary>
        /// Last member, so it is written last among PerformanceBase's elements.
        /// </summary>
        public bool AllowMultiDayScans {
            get {
                return this.allowMultiDayScansField;
            }
            set {
                this.allowMultiDayScansField = value;
            }
        }
    }
    
    /// <summary>
    /// Adds one flag to PerformanceBase. Its element is written after all the base-class elements.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Performance : PerformanceBase {
        
        /// <summary>
        /// Defaults to false when the response omits it.
        /// </summary>
        private bool canBeDeletedField;
        
        /// <summary>
        /// XmlSerializer maps this to a CanBeDeleted element and, like every other property here,
        /// needs both get and set.
        /// </summary>
        public bool CanBeDeleted {
            get {
                return this.canBeDeletedField;
            }
            set {
                this.canBeDeletedField = value;
            }
        }
    }

    /// <summary>
    /// The XmlInclude for Gate lets a value declared as GateBase carry the Gate type.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Gate))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GateBase : ObjectBase {
        
        /// <summary>
        /// Gate identity and audit fields, deserialized like the performance fields: ints default
        /// to 0 and DateTimes to MinValue.
        /// </summary>
        private int gateIdField;
        
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        private string nameField;
        
        /// <summary>
        /// An int passed through unchanged, with no enum or range check here.
        /// </summary>
        private int gateAccessTypeIdField;
        
        public int GateId {
            get {
                return this.gateIdField;
            }
            set {
                this.gateIdField = value;
            }
        }
        
        public System.DateTime CreatedDts {
            get {
                return this.createdDtsField;
            }
            set {
                this.createdDtsField = value;
            }
        }
        
        public int CreatedUserId {
            get {
                return this.createdUserIdField;
            }
            set {
                this.createdUserIdField = value;
            }
        }
        
        public System.DateTime LastModifiedDts {
            get {
                return this.lastModifiedDtsField;
            }
            set {
                this.lastModifiedDtsField = value;
            }
        }
        
        public int LastModifiedUserId {
            get {
                return this.lastModifiedUserIdField;
            }
            set {
                this.lastModifiedUserIdField = value;
            }
        }
        
        /// <summary>
        /// Null when the response has no Name element.
        /// </summary>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// Serialized as a plain integer element named GateAccessTypeId.
        /// </summary>
        public int GateAccessTypeId {
            get {
                return this.gateAccessTypeIdField;
            }
            set {
                this.gateAccessTypeIdField = value;
            }
        }
    }
    
    /// <summary>
    /// Declares no members of its own. It exists so that an element typed Gate maps to a distinct
    /// class, which ObjectBase and GateBase both list for the serializer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Gate : GateBase {
    }
}
