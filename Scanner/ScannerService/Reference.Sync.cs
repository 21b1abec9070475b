#pragma warning disable 1591

namespace LorleTec.Obnevio.AccessControl.Scanner.ScannerService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScannerEvent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class AccessControlScannerEventBase : ObjectBase {
        
        /// <summary>
        /// Holds the fields of a scanner-to-event link record. The XmlInclude on the class lets
        /// XmlSerializer accept or write an AccessControlScannerEvent wherever this base type is
        /// declared, marking it with xsi:type. All seven fields are value types, so an instance
        /// built without input has ids of 0 and dates of DateTime.MinValue, never null.
        /// </summary>
        private int accessControlScannerEventIdField;
        
        /// <summary>
        /// CreatedDts and LastModifiedDts are plain DateTime values, and the class applies no zone
        /// conversion, so the stored value is exactly what was assigned or read.
        /// </summary>
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        /// <summary>
        /// AccessControlScannerId and EventId pair one scanner with one event by id. Nothing in
        /// this class checks that either id matches a record elsewhere in the same SyncResult.
        /// </summary>
        private int accessControlScannerIdField;
        
        private int eventIdField;
        
        /// <remarks/>
        public int AccessControlScannerEventId {
            // Each getter and setter here only reads or writes its backing field, with no
            // validation or change tracking. A negative or zero id is therefore stored and
            // serialized as given.
            get {
                return this.accessControlScannerEventIdField;
            }
            set {
                this.accessControlScannerEventIdField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime CreatedDts {
            get {
                return this.createdDtsField;
            }
            set {
                this.createdDtsField = value;
            }
        }
        
        /// <remarks/>
        public int CreatedUserId {
            get {
                return this.createdUserIdField;
            }
            set {
                this.createdUserIdField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastModifiedDts {
            get {
                return this.lastModifiedDtsField;
            }
            set {
                this.lastModifiedDtsField = value;
            }
        }
        
        /// <remarks/>
        public int LastModifiedUserId {
            get {
                return this.lastModifiedUserIdField;
            }
            set {
                this.lastModifiedUserIdField = value;
            }
        }
        
        /// <remarks/>
        public int AccessControlScannerId {
            get {
                return this.accessControlScannerIdField;
            }
            set {
                this.accessControlScannerIdField = value;
            }
        }
        
        /// <remarks/>
        public int EventId {
            get {
                return this.eventIdField;
            }
            set {
                this.eventIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScannerPerformance))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class AccessControlScannerPerformanceBase : ObjectBase {
        
        /// <summary>
        /// Has the same shape as AccessControlScannerEventBase, with PerformanceId in place of
        /// EventId. Its XmlInclude registers AccessControlScannerPerformance, so an instance of
        /// that type keeps its type through a member declared as this base.
        /// </summary>
        private int accessControlScannerPerformanceIdField;
        
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        private int accessControlScannerIdField;
        
        /// <summary>
        /// PerformanceId defaults to 0 like the other ints, and a link with no id set cannot be
        /// told apart from one with id 0.
        /// </summary>
        private int performanceIdField;
        
        /// <remarks/>
        public int AccessControlScannerPerformanceId {
            get {
                return this.accessControlScannerPerformanceIdField;
            }
            set {
                this.accessControlScannerPerformanceIdField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime CreatedDts {
            get {
                return this.createdDtsField;
            }
            set {
                this.createdDtsField = value;
            }
        }
        
        /// <remarks/>
        public int CreatedUserId {
            get {
                return this.createdUserIdField;
            }
            set {
                this.createdUserIdField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastModifiedDts {
            get {
                return this.lastModifiedDtsField;
            }
            set {
                this.lastModifiedDtsField = value;
            }
        }
        
        /// <remarks/>
        public int LastModifiedUserId {
            get {
                return this.lastModifiedUserIdField;
            }
            set {
                this.lastModifiedUserIdField = value;
            }
        }
        
        /// <remarks/>
        public int AccessControlScannerId {
            get {
                return this.accessControlScannerIdField;
            }
            set {
                this.accessControlScannerIdField = value;
            }
        }
        
        /// <remarks/>
        public int PerformanceId {
            get {
                return this.performanceIdField;
            }
            set {
                this.performanceIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Event))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class EventBase : ObjectBase {
        
        /// <summary>
        /// Carries an event record's fields. The XmlInclude registers Event, the element type
        /// SyncResult uses for Events and DeletedEvents, so those arrays hold Event instances whose
        /// serialized fields come from this base.
        /// </summary>
        private int eventIdField;
        
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        /// <summary>
        /// The string fields default to null. XmlSerializer leaves a null string out of the output
        /// instead of writing an empty element, so on reading, a missing element yields null while
        /// an empty element yields "".
        /// </summary>
        private string nameField;
        
        private string keywordsField;
        
        private string descriptionField;
        
        private int sortOrderField;
        
        private bool activeField;
        
        private bool waiveOnlineOrderFeeField;
        
        /// <summary>
        /// Image1 and Image2 hold int values, not image bytes. The only binary image content in
        /// this file travels in SyncResult.ImageBytes.
        /// </summary>
        private int image1Field;
        
        private int image2Field;
        
        private bool useCustomHtmlField;
        
        private bool hideEventFromPublicListingField;
        
        private bool hideNavigationControlsField;
        
        /// <summary>
        /// HeaderHtml and FooterHtml are ordinary strings. XmlSerializer escapes characters such as
        /// &lt; and &amp; when writing and unescapes them when reading, so the field always holds
        /// the raw markup text.
        /// </summary>
        private string headerHtmlField;
        
        private string footerHtmlField;
        
        private bool skipPerformanceListingField;
        
        private bool featuredField;
        
        /// <summary>
        /// Deleted is a flag on the record itself and is separate from the DeletedEvents array on
        /// SyncResult. Nothing here keeps the flag and array membership consistent.
        /// </summary>
        private bool deletedField;
        
        /// <remarks/>
        public int EventId {
            get {
                return this.eventIdField;
            }
            set {
                this.eventIdField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime CreatedDts {
            get {
                return this.createdDtsField;
            }
            set {
                this.createdDtsField = value;
            }
        }
        
        /// <remarks/>
        public int CreatedUserId {
            get {
                return this.createdUserIdField;
            }
            set {
                this.createdUserIdField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime LastModifiedDts {
            get {
                return this.lastModifiedDtsField;
            }
            set {
                this.lastModifiedDtsField = value;
            }
        }
        
        /// <remarks/>
        public int LastModifiedUserId {
            get {
                return this.lastModifiedUserIdField;
            }
            set {
                this.lastModifiedUserIdField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Keywords {
            get {
                return this.keywordsField;
            }
            set {
                this.keywordsField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public int SortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
            }
        }
        
        /// <remarks/>
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        /// <remarks/>
        public bool WaiveOnlineOrderFee {
            get {
                return this.waiveOnlineOrderFeeField;
            }
            set {
                this.waiveOnlineOrderFeeField = value;
            }
        }
        
        /// <remarks/>
        public int Image1 {
            get {
                return this.image1Field;
            }
            set {
                this.image1Field = value;
            }
        }
        
        /// <remarks/>
        public int Image2 {
            get {
                return this.image2Field;
            }
            set {
                this.image2Field = value;
            }
        }
        
        /// <remarks/>
        public bool UseCustomHtml {
            get {
                return this.useCustomHtmlField;
            }
            set {
                this.useCustomHtmlField = value;
            }
        }
        
        /// <remarks/>
        public bool HideEventFromPublicListing {
            get {
                return this.hideEventFromPublicListingField;
            }
            set {
                this.hideEventFromPublicListingField = value;
            }
        }
        
        /// <remarks/>
        public bool HideNavigationControls {
            get {
                return this.hideNavigationControlsField;
            }
            set {
                this.hideNavigationControlsField = value;
            }
        }
        
        /// <remarks/>
        public string HeaderHtml {
            get {
                return this.headerHtmlField;
            }
            set {
                this.headerHtmlField = value;
            }
        }
        
        /// <remarks/>
        public string FooterHtml {
            get {
                return this.footerHtmlField;
            }
            set {
                this.footerHtmlField = value;
            }
        }
        
        /// <remarks/>
        public bool SkipPerformanceListing {
            get {
                return this.skipPerformanceListingField;
            }
            set {
                this.skipPerformanceListingField = value;
            }
        }
        
        /// <remarks/>
        public bool Featured {
            get {
                return this.featuredField;
            }
            set {
                this.featuredField = value;
            }
        }
        
        /// <remarks/>
        public bool Deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SyncResult {
        
        /// <summary>
        /// Bundles a status, settings and record collections in one object. Successful and Message
        /// are independent fields, so nothing prevents Successful being false while the arrays are
        /// filled. The DebuggerStepThrough attribute on this class and the others makes step-into
        /// pass over their accessors.
        /// </summary>
        private bool successfulField;
        
        private string messageField;
        
        /// <summary>
        /// UTCTime is a plain DateTime. Only the name indicates its zone, because the class
        /// performs no conversion.
        /// </summary>
        private System.DateTime uTCTimeField;
        
        /// <summary>
        /// ImageBytes is written as a base64Binary element, as its attribute sets. Every 3 bytes
        /// become 4 characters, so a 300-byte array becomes 400 characters of text. A null array is
        /// omitted from the XML.
        /// </summary>
        private byte[] imageBytesField;
        
        private string ticketSystemNameField;
        
        /// <summary>
        /// The two Swac buffer values are Nullable&lt;int&gt; marked IsNullable=true. A null value
        /// is therefore written as an element with xsi:nil="true" rather than omitted, and reading
        /// that element gives null. For example, a start of 15 with a null end produces one element
        /// holding 15 and one nil element.
        /// </summary>
        private System.Nullable<int> swacScanBufferStartMinutesField;
        
        private System.Nullable<int> swacScanBufferEndMinutesField;
        
        /// <summary>
        /// All bool fields default to false, so a result built without setting them reports every
        /// flag as off.
        /// </summary>
        private bool allowLegacyScansField;
        
        private string scannerConfigPasswordField;
        
        /// <summary>
        /// Each collection from Events through ScannerPerformances has a Deleted counterpart of the
        /// same element type further down. Both are independent arrays, and a null array, which is
        /// the default, is distinct from an empty one when checking contents.
        /// </summary>
        private Event[] eventsField;
        
        private Performance[] performancesField;
        
        private Gate[] gatesField;
        
        /// <summary>
        /// Scanner holds at most one AccessControlScanner rather than an array. DeletedScanner
        /// mirrors it as a single object too.
        /// </summary>
        private AccessControlScanner scannerField;
        
        /// <summary>
        /// ScannerEvents and ScannerPerformances are declared with the derived types registered by
        /// the XmlInclude attributes on the two link bases. Their elements therefore carry the id
        /// and audit fields defined in those bases.
        /// </summary>
        private AccessControlScannerEvent[] scannerEventsField;
        
        private AccessControlScannerPerformance[] scannerPerformancesField;
        
        private Event[] deletedEventsField;
        
        private Performance[] deletedPerformancesField;
        
        private Gate[] deletedGatesField;
        
        private AccessControlScanner deletedScannerField;
        
        private AccessControlScannerEvent[] deletedScannerEventsField;
        
        private AccessControlScannerPerformance[] deletedScannerPerformancesField;
        
        /// <summary>
        /// AllowOfflineScans, AllowReentry and AllScannersScanAll are plain bools like
        /// AllowLegacyScans. No field in this class ties them to one another or to any of the
        /// arrays.
        /// </summary>
        private bool allowOfflineScansField;
        
        private bool allowReentryField;
        
        private bool allScannersScanAllField;
        
        /// <summary>
        /// UnlimitedBarcodes and BarcodeScrambleKeyMatrices follow the same pairing as the earlier
        /// collections, each with a Deleted array of the same element type declared just after
        /// them.
        /// </summary>
        private UnlimitedBarcode[] unlimitedBarcodesField;
        
        private BarcodeScrambleKeyMatrix[] barcodeScrambleKeyMatricesField;
        
        private UnlimitedBarcode[] deletedUnlimitedBarcodesField;
        
        private BarcodeScrambleKeyMatrix[] deletedBarcodeScrambleKeyMatricesField;
        
        /// <remarks/>
        public bool Successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime UTCTime {
            get {
                return this.uTCTimeField;
            }
            set {
                this.uTCTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ImageBytes {
            // Returns the stored array reference itself, so a caller that modifies the returned
            // array changes this result's content.
            get {
                return this.imageBytesField;
            }
            set {
                // Keeps the caller's array reference, so changing that array after assignment
                // changes what gets serialized.
                this.imageBytesField = value;
            }
        }
        
        /// <remarks/>
        public string TicketSystemName {
            get {
                return this.ticketSystemNameField;
            }
            set {
                this.ticketSystemNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> SwacScanBufferStartMinutes {
            // HasValue on the returned Nullable<int> is false when the element was nil or absent,
            // so a caller must check it before reading Value.
            get {
                return this.swacScanBufferStartMinutesField;
            }
            set {
                this.swacScanBufferStartMinutesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> SwacScanBufferEndMinutes {
            get {
                return this.swacScanBufferEndMinutesField;
            }
            set {
                this.swacScanBufferEndMinutesField = value;
            }
        }
        
        /// <remarks/>
        public bool AllowLegacyScans {
            get {
                return this.allowLegacyScansField;
            }
            set {
                this.allowLegacyScansField = value;
            }
        }
        
        /// <remarks/>
        public string ScannerConfigPassword {
            get {
                return this.scannerConfigPasswordField;
            }
            set {
                this.scannerConfigPasswordField = value;
            }
        }
        
        /// <remarks/>
        public Event[] Events {
            // Returns the stored reference, which stays null until it is set or filled during
            // deserialization. Code that loops over it needs a null check.
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }
        
        /// <remarks/>
        public Performance[] Performances {
            get {
                return this.performancesField;
            }
            set {
                this.performancesField = value;
            }
        }
        
        /// <remarks/>
        public Gate[] Gates {
            get {
                return this.gatesField;
            }
            set {
                this.gatesField = value;
            }
        }
        
        /// <remarks/>
        public AccessControlScanner Scanner {
            get {
                return this.scannerField;
            }
            set {
                this.scannerField = value;
            }
        }
        
        /// <remarks/>
        public AccessControlScannerEvent[] ScannerEvents {
            get {
                return this.scannerEventsField;
            }
            set {
                this.scannerEventsField = value;
            }
        }
        
        /// <remarks/>
        public AccessControlScannerPerformance[] ScannerPerformances {
            get {
                return this.scannerPerformancesField;
            }
            set {
                this.scannerPerformancesField = value;
            }
        }
        
        /// <remarks/>
        public Event[] DeletedEvents {
            get {
                return this.deletedEventsField;
            }
            set {
                this.deletedEventsField = value;
            }
        }
        
        /// <remarks/>
        public Performance[] DeletedPerformances {
            get {
                return this.deletedPerformancesField;
            }
            set {
                this.deletedPerformancesField = value;
            }
        }
        
        /// <remarks/>
        public Gate[] DeletedGates {
            get {
                return this.deletedGatesField;
            }
            set {
                this.deletedGatesField = value;
            }
        }
        
        /// <remarks/>
        public AccessControlScanner DeletedScanner {
            get {
                return this.deletedScannerField;
            }
            set {
                this.deletedScannerField = value;
            }
        }
        
        /// <remarks/>
        public AccessControlScannerEvent[] DeletedScannerEvents {
            get {
                return this.deletedScannerEventsField;
            }
            set {
                this.deletedScannerEventsField = value;
            }
        }
        
        /// <remarks/>
        public AccessControlScannerPerformance[] DeletedScannerPerformances {
            get {
                return this.deletedScannerPerformancesField;
            }
            set {
                this.deletedScannerPerformancesField = value;
            }
        }
        
        /// <remarks/>
        public bool AllowOfflineScans {
            get {
                return this.allowOfflineScansField;
            }
            set {
                this.allowOfflineScansField = value;
            }
        }
        
        /// <remarks/>
        public bool AllowReentry {
            get {
                return this.allowReentryField;
            }
            set {
                this.allowReentryField = value;
            }
        }
        
        /// <remarks/>
        public bool AllScannersScanAll {
            get {
                return this.allScannersScanAllField;
            }
            set {
                this.allScannersScanAllField = value;
            }
        }
        
        /// <remarks/>
        public UnlimitedBarcode[] UnlimitedBarcodes {
            get {
                return this.unlimitedBarcodesField;
            }
            set {
                this.unlimitedBarcodesField = value;
            }
        }
        
        /// <remarks/>
        public BarcodeScrambleKeyMatrix[] BarcodeScrambleKeyMatrices {
            get {
                return this.barcodeScrambleKeyMatricesField;
            }
            set {
                this.barcodeScrambleKeyMatricesField = value;
            }
        }
        
        /// <remarks/>
        public UnlimitedBarcode[] DeletedUnlimitedBarcodes {
            get {
                return this.deletedUnlimitedBarcodesField;
            }
            set {
                this.deletedUnlimitedBarcodesField = value;
            }
        }
        
        /// <remarks/>
        public BarcodeScrambleKeyMatrix[] DeletedBarcodeScrambleKeyMatrices {
            get {
                return this.deletedBarcodeScrambleKeyMatricesField;
            }
            set {
                this.deletedBarcodeScrambleKeyMatricesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Scan {
        
        /// <summary>
        /// Records one barcode read with its time, outcome and two integer codes. Unlike the record
        /// bases above, it has no base class and no XmlInclude. XmlSerializer would therefore
        /// reject an instance of a subclass placed in Scans.
        /// </summary>
        private System.DateTime uTCTimeField;
        
        /// <summary>
        /// Barcode is kept as a string, so leading zeros such as in "00123" survive unchanged. A
        /// null barcode is omitted from the XML.
        /// </summary>
        private string barcodeField;
        
        /// <summary>
        /// Successful and Message describe this single scan's outcome and are separate from the
        /// fields of the same name on SyncResult.
        /// </summary>
        private bool successfulField;
        
        private string messageField;
        
        /// <summary>
        /// AccessControlScannerModeID and AccessControlScanTypeID are raw ints. No enum or range
        /// check limits them here, so any int, including the default 0, is carried as is.
        /// </summary>
        private int accessControlScannerModeIDField;
        
        private int accessControlScanTypeIDField;
        
        /// <remarks/>
        public System.DateTime UTCTime {
            get {
                return this.uTCTimeField;
            }
            set {
                this.uTCTimeField = value;
            }
        }
        
        /// <remarks/>
        public string Barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
            }
        }
        
        /// <remarks/>
        public bool Successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public int AccessControlScannerModeID {
            get {
                return this.accessControlScannerModeIDField;
            }
            set {
                this.accessControlScannerModeIDField = value;
            }
        }
        
        /// <remarks/>
        public int AccessControlScanTypeID {
            get {
                return this.accessControlScanTypeIDField;
            }
            set {
                this.accessControlScanTypeIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class SyncScannerData {
        
        /// <summary>
        /// The Scans array is this class's only member. A null array produces no Scans element,
        /// while an empty array produces an empty Scans element.
        /// </summary>
        private Scan[] scansField;
        
        /// <remarks/>
        public Scan[] Scans {
            get {
                return this.scansField;
            }
            set {
                // Stores the array reference rather than a copy, so later changes to the caller's
                // array are visible through Scans and in the serialized output.
                this.scansField = value;
            }
        }
    }
}

#pragma warning restore 1591
