namespace LorleTec.Obnevio.AccessControl.Scanner.ScannerService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    /// <summary>
    /// XmlInclude lets the serializer accept an AccessControlScanner wherever this base type is
    /// declared; removing it breaks deserializing the derived type.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScanner))]
    public class AccessControlScannerBase : ObjectBase {
        
        private int accessControlScannerIdField;
        
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        private System.Guid scannerUidField;
        
        private string nameField;
        
        private string descriptionField;
        
        private int gateIdField;
        
        private System.DateTime lastInitDtsField;
        
        private System.DateTime lastSyncDtsField;
        
        private System.DateTime lastPairedDtsField;
        
        public int AccessControlScannerId {
            get {
                return this.accessControlScannerIdField;
            }
            set {
                this.accessControlScannerIdField = value;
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
        /// Guid identity of the device. It is separate from AccessControlScannerId, which
        /// PairResult also returns.
        /// </summary>
        public System.Guid ScannerUid {
            get {
                return this.scannerUidField;
            }
            set {
                this.scannerUidField = value;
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
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <summary>
        /// Zero is the int default when the element is absent, so zero cannot be told apart from
        /// "not sent".
        /// </summary>
        public int GateId {
            get {
                return this.gateIdField;
            }
            set {
                this.gateIdField = value;
            }
        }
        
        public System.DateTime LastInitDts {
            get {
                return this.lastInitDtsField;
            }
            set {
                this.lastInitDtsField = value;
            }
        }
        
        public System.DateTime LastSyncDts {
            get {
                return this.lastSyncDtsField;
            }
            set {
                this.lastSyncDtsField = value;
            }
        }
        
        public System.DateTime LastPairedDts {
            get {
                return this.lastPairedDtsField;
            }
            set {
                this.lastPairedDtsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScannerEvent))]
    public class AccessControlScannerEventBase : ObjectBase {
        
        private int accessControlScannerEventIdField;
        
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        private int accessControlScannerIdField;
        
        private int eventIdField;
        
        public int AccessControlScannerEventId {
            get {
                return this.accessControlScannerEventIdField;
            }
            set {
                this.accessControlScannerEventIdField = value;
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
        
        public int AccessControlScannerId {
            get {
                return this.accessControlScannerIdField;
            }
            set {
                this.accessControlScannerIdField = value;
            }
        }
        
        public int EventId {
            get {
                return this.eventIdField;
            }
            set {
                this.eventIdField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScannerPerformance))]
    public class AccessControlScannerPerformanceBase : ObjectBase {
        
        private int accessControlScannerPerformanceIdField;
        
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        private int accessControlScannerIdField;
        
        private int performanceIdField;
        
        public int AccessControlScannerPerformanceId {
            get {
                return this.accessControlScannerPerformanceIdField;
            }
            set {
                this.accessControlScannerPerformanceIdField = value;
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
        
        public int AccessControlScannerId {
            get {
                return this.accessControlScannerIdField;
            }
            set {
                this.accessControlScannerIdField = value;
            }
        }
        
        public int PerformanceId {
            get {
                return this.performanceIdField;
            }
            set {
                this.performanceIdField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnlimitedBarcode))]
    public class UnlimitedBarcodeBase : ObjectBase {
        
        private long orderLineItemIdField;
        
        private string barcodeField;
        
        public long OrderLineItemId {
            get {
                return this.orderLineItemIdField;
            }
            set {
                this.orderLineItemIdField = value;
            }
        }
        
        public string Barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BarcodeScrambleKeyMatrix))]
    public class BarcodeScrambleKeyMatrixBase : ObjectBase {
        
        private int barcodeScrambleKeyMatrixIdField;
        
        private System.DateTime createdDtsField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int matrixIdField;
        
        private int searchField;
        
        private int replaceField;
        
        public int BarcodeScrambleKeyMatrixId {
            get {
                return this.barcodeScrambleKeyMatrixIdField;
            }
            set {
                this.barcodeScrambleKeyMatrixIdField = value;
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
        
        public System.DateTime LastModifiedDts {
            get {
                return this.lastModifiedDtsField;
            }
            set {
                this.lastModifiedDtsField = value;
            }
        }
        
        public int MatrixId {
            get {
                return this.matrixIdField;
            }
            set {
                this.matrixIdField = value;
            }
        }
        
        public int Search {
            get {
                return this.searchField;
            }
            set {
                this.searchField = value;
            }
        }
        
        public int Replace {
            get {
                return this.replaceField;
            }
            set {
                this.replaceField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Event))]
    public class EventBase : ObjectBase {
        
        private int eventIdField;
        
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        private string nameField;
        
        private string keywordsField;
        
        private string descriptionField;
        
        private int sortOrderField;
        
        private bool activeField;
        
        private bool waiveOnlineOrderFeeField;
        
        private int image1Field;
        
        private int image2Field;
        
        private bool useCustomHtmlField;
        
        private bool hideEventFromPublicListingField;
        
        private bool hideNavigationControlsField;
        
        private string headerHtmlField;
        
        private string footerHtmlField;
        
        private bool skipPerformanceListingField;
        
        private bool featuredField;
        
        private bool deletedField;
        
        public int EventId {
            get {
                return this.eventIdField;
            }
            set {
                this.eventIdField = value;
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
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public int SortOrder {
            get {
                return this.sortOrderField;
            }
            set {
                this.sortOrderField = value;
            }
        }
        
        public bool Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        public bool WaiveOnlineOrderFee {
            get {
                return this.waiveOnlineOrderFeeField;
            }
            set {
                this.waiveOnlineOrderFeeField = value;
            }
        }
        
        public int Image1 {
            get {
                return this.image1Field;
            }
            set {
                this.image1Field = value;
            }
        }
        
        public int Image2 {
            get {
                return this.image2Field;
            }
            set {
                this.image2Field = value;
            }
        }
        
        public bool UseCustomHtml {
            get {
                return this.useCustomHtmlField;
            }
            set {
                this.useCustomHtmlField = value;
            }
        }
        
        public bool HideEventFromPublicListing {
            get {
                return this.hideEventFromPublicListingField;
            }
            set {
                this.hideEventFromPublicListingField = value;
            }
        }
        
        public bool HideNavigationControls {
            get {
                return this.hideNavigationControlsField;
            }
            set {
                this.hideNavigationControlsField = value;
            }
        }
        
        public string HeaderHtml {
            get {
                return this.headerHtmlField;
            }
            set {
                this.headerHtmlField = value;
            }
        }
        
        public string FooterHtml {
            get {
                return this.footerHtmlField;
            }
            set {
                this.footerHtmlField = value;
            }
        }
        
        public bool SkipPerformanceListing {
            get {
                return this.skipPerformanceListingField;
            }
            set {
                this.skipPerformanceListingField = value;
            }
        }
        
        public bool Featured {
            get {
                return this.featuredField;
            }
            set {
                this.featuredField = value;
            }
        }
        
        public bool Deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
            }
        }
    }
    
    /// <summary>
    /// Empty derived types exist only so the XML type names match the service contract; they add no
    /// members.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AccessControlScanner : AccessControlScannerBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AccessControlScannerEvent : AccessControlScannerEventBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AccessControlScannerPerformance : AccessControlScannerPerformanceBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class UnlimitedBarcode : UnlimitedBarcodeBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class BarcodeScrambleKeyMatrix : BarcodeScrambleKeyMatrixBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Event : EventBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class SyncResult {
        
        private bool successfulField;
        
        private string messageField;
        
        private System.DateTime uTCTimeField;
        
        private byte[] imageBytesField;
        
        private string ticketSystemNameField;
        
        private System.Nullable<int> swacScanBufferStartMinutesField;
        
        private System.Nullable<int> swacScanBufferEndMinutesField;
        
        private bool allowLegacyScansField;
        
        private string scannerConfigPasswordField;
        
        private Event[] eventsField;
        
        private Performance[] performancesField;
        
        private Gate[] gatesField;
        
        private AccessControlScanner scannerField;
        
        private AccessControlScannerEvent[] scannerEventsField;
        
        private AccessControlScannerPerformance[] scannerPerformancesField;
        
        private Event[] deletedEventsField;
        
        private Performance[] deletedPerformancesField;
        
        private Gate[] deletedGatesField;
        
        private AccessControlScanner deletedScannerField;
        
        private AccessControlScannerEvent[] deletedScannerEventsField;
        
        private AccessControlScannerPerformance[] deletedScannerPerformancesField;
        
        private bool allowOfflineScansField;
        
        private int syncIntervalField;
        
        private int testConnectionIntervalField;
        
        private int validMsgIntervalField;
        
        private int invalidMsgIntervalField;
        
        private UnlimitedBarcode[] unlimitedBarcodesField;
        
        private BarcodeScrambleKeyMatrix[] barcodeScrambleKeyMatricesField;
        
        private UnlimitedBarcode[] deletedUnlimitedBarcodesField;
        
        private BarcodeScrambleKeyMatrix[] deletedBarcodeScrambleKeyMatricesField;
        
        public bool Successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <summary>
        /// A DateTime deserialized from XML keeps whatever kind the service wrote; the name only
        /// says the value is meant as UTC.
        /// </summary>
        public System.DateTime UTCTime {
            get {
                return this.uTCTimeField;
            }
            set {
                this.uTCTimeField = value;
            }
        }
        
        /// <summary>
        /// Sent as base64 text inside the XML, so the message grows by about a third; 3000 bytes
        /// become 4000 characters.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ImageBytes {
            get {
                return this.imageBytesField;
            }
            set {
                this.imageBytesField = value;
            }
        }
        
        public string TicketSystemName {
            get {
                return this.ticketSystemNameField;
            }
            set {
                this.ticketSystemNameField = value;
            }
        }
        
        /// <summary>
        /// IsNullable=true writes null as xsi:nil, keeping "no value" distinct from 0 minutes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> SwacScanBufferStartMinutes {
            get {
                return this.swacScanBufferStartMinutesField;
            }
            set {
                this.swacScanBufferStartMinutesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> SwacScanBufferEndMinutes {
            get {
                return this.swacScanBufferEndMinutesField;
            }
            set {
                this.swacScanBufferEndMinutesField = value;
            }
        }
        
        public bool AllowLegacyScans {
            get {
                return this.allowLegacyScansField;
            }
            set {
                this.allowLegacyScansField = value;
            }
        }
        
        public string ScannerConfigPassword {
            get {
                return this.scannerConfigPasswordField;
            }
            set {
                this.scannerConfigPasswordField = value;
            }
        }
        
        public Event[] Events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }
        
        public Performance[] Performances {
            get {
                return this.performancesField;
            }
            set {
                this.performancesField = value;
            }
        }
        
        public Gate[] Gates {
            get {
                return this.gatesField;
            }
            set {
                this.gatesField = value;
            }
        }
        
        public AccessControlScanner Scanner {
            get {
                return this.scannerField;
            }
            set {
                this.scannerField = value;
            }
        }
        
        public AccessControlScannerEvent[] ScannerEvents {
            get {
                return this.scannerEventsField;
            }
            set {
                this.scannerEventsField = value;
            }
        }
        
        public AccessControlScannerPerformance[] ScannerPerformances {
            get {
                return this.scannerPerformancesField;
            }
            set {
                this.scannerPerformancesField = value;
            }
        }
        
        public Event[] DeletedEvents {
            get {
                return this.deletedEventsField;
            }
            set {
                this.deletedEventsField = value;
            }
        }
        
        public Performance[] DeletedPerformances {
            get {
                return this.deletedPerformancesField;
            }
            set {
                this.deletedPerformancesField = value;
            }
        }
        
        public Gate[] DeletedGates {
            get {
                return this.deletedGatesField;
            }
            set {
                this.deletedGatesField = value;
            }
        }
        
        public AccessControlScanner DeletedScanner {
            get {
                return this.deletedScannerField;
            }
            set {
                this.deletedScannerField = value;
            }
        }
        
        public AccessControlScannerEvent[] DeletedScannerEvents {
            get {
                return this.deletedScannerEventsField;
            }
            set {
                this.deletedScannerEventsField = value;
            }
        }
        
        public AccessControlScannerPerformance[] DeletedScannerPerformances {
            get {
                return this.deletedScannerPerformancesField;
            }
            set {
                this.deletedScannerPerformancesField = value;
            }
        }
        
        public bool AllowOfflineScans {
            get {
                return this.allowOfflineScansField;
            }
            set {
                this.allowOfflineScansField = value;
            }
        }
        
        /// <summary>
        /// The unit of these interval values is set by the code that reads them, not here.
        /// </summary>
        public int SyncInterval {
            get {
                return this.syncIntervalField;
            }
            set {
                this.syncIntervalField = value;
            }
        }
        
        public int TestConnectionInterval {
            get {
                return this.testConnectionIntervalField;
            }
            set {
                this.testConnectionIntervalField = value;
            }
        }
        
        public int ValidMsgInterval {
            get {
                return this.validMsgIntervalField;
            }
            set {
                this.validMsgIntervalField = value;
            }
        }
        
        public int InvalidMsgInterval {
            get {
                return this.invalidMsgIntervalField;
            }
            set {
                this.invalidMsgIntervalField = value;
            }
        }
        
        public UnlimitedBarcode[] UnlimitedBarcodes {
            get {
                return this.unlimitedBarcodesField;
            }
            set {
                this.unlimitedBarcodesField = value;
            }
        }
        
        public BarcodeScrambleKeyMatrix[] BarcodeScrambleKeyMatrices {
            get {
                return this.barcodeScrambleKeyMatricesField;
            }
            set {
                this.barcodeScrambleKeyMatricesField = value;
            }
        }
        
        public UnlimitedBarcode[] DeletedUnlimitedBarcodes {
            get {
                return this.deletedUnlimitedBarcodesField;
            }
            set {
                this.deletedUnlimitedBarcodesField = value;
            }
        }
        
        public BarcodeScrambleKeyMatrix[] DeletedBarcodeScrambleKeyMatrices {
            get {
                return this.deletedBarcodeScrambleKeyMatricesField;
            }
            set {
                this.deletedBarcodeScrambleKeyMatricesField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Scan {
        
        private System.DateTime uTCTimeField;
        
        private string barcodeField;
        
        private bool successfulField;
        
        private string messageField;
        
        public System.DateTime UTCTime {
            get {
                return this.uTCTimeField;
            }
            set {
                this.uTCTimeField = value;
            }
        }
        
        public string Barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
            }
        }
        
        public bool Successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class SyncScannerData {
        
        private Scan[] scansField;
        
        public Scan[] Scans {
            get {
                return this.scansField;
            }
            set {
                this.scansField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class PairResult {
        
        private bool successfulField;
        
        private string messageField;
        
        private int accessControlScannerIdField;
        
        public bool Successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public int AccessControlScannerId {
            get {
                return this.accessControlScannerIdField;
            }
            set {
                this.accessControlScannerIdField = value;
            }
        }
    }
}
