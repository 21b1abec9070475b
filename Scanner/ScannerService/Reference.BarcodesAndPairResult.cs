/*
 * Plain data types that XmlSerializer maps to and from the scanner service's XML messages. Each
 * property only reads or writes its backing field, with no checks, so values appear exactly as
 * deserialized. The base classes hold the fields and derive from ObjectBase. The empty subclasses
 * supply the concrete type names, and XmlInclude on each base makes its subclass known to the
 * serializer. PairResult stands alone and has no base class.
 */
namespace LorleTec.Obnevio.AccessControl.Scanner.ScannerService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these accessors rather than into them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnlimitedBarcode))]
    public class UnlimitedBarcodeBase : ObjectBase {
        
        /// <summary>
        /// Stays 0 when the element is missing from incoming XML.
        /// </summary>
        private long orderLineItemIdField;
        
        /// <summary>
        /// Stays null when the element is missing from incoming XML.
        /// </summary>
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
        
        /// <summary>
        /// A value type with no matching Specified flag, so it is always written out, as
        /// DateTime.MinValue if never set.
        /// </summary>
        private System.DateTime createdDtsField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int matrixIdField;
        
        /// <summary>
        /// Plain int with no range check. Search and Replace are carried exactly as the service
        /// sends them.
        /// </summary>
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
    
    /// <summary>
    /// Adds no members. It only gives the serializer a concrete type name over
    /// AccessControlScannerEventBase.
    /// </summary>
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
    
    /// <summary>
    /// Concrete type named in the XmlInclude on UnlimitedBarcodeBase. All its data lives in the
    /// base.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class UnlimitedBarcode : UnlimitedBarcodeBase {
    }
    
    /// <summary>
    /// Concrete type named in the XmlInclude on BarcodeScrambleKeyMatrixBase.
    /// </summary>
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
    
    /// <summary>
    /// Unlike the other types, PairResult does not derive from ObjectBase and declares its fields
    /// directly.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class PairResult {
        
        /// <summary>
        /// Defaults to false, so a reply missing this element reads as unsuccessful.
        /// </summary>
        private bool successfulField;
        
        private string messageField;
        
        /// <summary>
        /// Stays 0 when the element is missing from incoming XML.
        /// </summary>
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
