/*
 * Defines plain data types that System.Xml.Serialization.XmlSerializer reads and writes as XML: a
 * validation result, a performance with its ticket and scan settings, a gate, and a scanner
 * record. Each type is a set of private fields behind public get/set properties with no logic. The
 * serializer matches each value by property name within the namespace given in each XmlType
 * attribute. The base classes carry XmlInclude attributes, so the serializer knows the types they
 * name when reading or writing a base-typed value. Nothing here checks ranges, nulls or
 * consistency between fields, so whatever the XML holds is stored as is.
 */
namespace LorleTec.Obnevio.AccessControl.Scanner.ScannerService {
    
    
    /// <summary>
    /// Carries the outcome of a validation as four independent values. The class does not keep
    /// Successful and IsError in step, so a result can be unsuccessful and not an error, and
    /// callers must read both. No constructor is declared, so XmlSerializer uses the implicit
    /// public parameterless one; adding a constructor with parameters means also declaring a
    /// parameterless one. DebuggerStepThrough makes the debugger step over these accessors, and
    /// DesignerCategory("code") keeps the designer from treating the class as a component.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ValidateResult {
        
        /// <summary>
        /// Backing fields start at their type defaults: false for the two flags, 0 for the scan
        /// type and null for the message. A caller sees these defaults for any element the incoming
        /// XML leaves out.
        /// </summary>
        private bool successfulField;
        
        private string messageField;
        
        /// <summary>
        /// Stored as a bare int with no mapping to named values in this code. A received 3 reads
        /// back as 3, and an unknown number is kept unchanged.
        /// </summary>
        private int scanTypeField;
        
        private bool isErrorField;
        
        /// <summary>
        /// XmlSerializer writes this as an element named after the property. Renaming the property
        /// changes the element name, and a value sent under the old name would no longer be matched
        /// on read.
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
        /// Null when the XML omits the element, so code that displays or compares it must allow for
        /// null.
        /// </summary>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public int ScanType {
            get {
                return this.scanTypeField;
            }
            set {
                this.scanTypeField = value;
            }
        }
        
        /// <summary>
        /// Kept separate from Successful; setting one never changes the other.
        /// </summary>
        public bool IsError {
            get {
                return this.isErrorField;
            }
            set {
                this.isErrorField = value;
            }
        }
    }
    
    /// <summary>
    /// Holds a performance record: ids of related records, scheduling and sales dates, ticket
    /// printing layout and scan rules. The XmlInclude attribute tells XmlSerializer about
    /// Performance. A Performance can then be written where a PerformanceBase is expected, marked
    /// with an xsi:type attribute, and read back as a Performance. XmlSerializer writes inherited
    /// members first and then this class's members in declaration order. Moving properties
    /// therefore changes the element order in the XML.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Performance))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class PerformanceBase : ObjectBase {
        
        /// <summary>
        /// Key of the performance. It is 0 until a value arrives, since int fields default to zero.
        /// </summary>
        private int performanceIdField;
        
        /// <summary>
        /// DateTime fields default to DateTime.MinValue, so a timestamp missing from the XML reads
        /// as that value rather than as null. Code comparing dates must treat it as unset.
        /// </summary>
        private System.DateTime createdDtsField;
        
        /// <summary>
        /// User ids for creation and last change are plain ints; no user object is resolved here.
        /// </summary>
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        /// <summary>
        /// The event, promoter, box office, venue and seat map links are stored as ids only, with
        /// no lookup or existence check. Each is 0 when not supplied.
        /// </summary>
        private int eventIdField;
        
        private int promoterIdField;
        
        private int boxOfficeIdField;
        
        private int venueIdField;
        
        private int seatMapIdField;
        
        /// <summary>
        /// Plain flag; nothing in this class changes other fields based on it.
        /// </summary>
        private bool isPackageField;
        
        private string nameField;
        
        private string codeField;
        
        private string keywordsField;
        
        /// <summary>
        /// StartDate and EndDate are independent; nothing ensures EndDate is not before StartDate.
        /// </summary>
        private System.DateTime startDateField;
        
        private System.DateTime endDateField;
        
        /// <summary>
        /// The sales window dates are likewise unchecked, both against each other and against the
        /// performance dates.
        /// </summary>
        private System.DateTime salesStartDateField;
        
        private System.DateTime salesEndDateField;
        
        /// <summary>
        /// Description and InformationBox are free text and may be null or empty; no markup
        /// handling happens here.
        /// </summary>
        private string descriptionField;
        
        private string informationBoxField;
        
        /// <summary>
        /// Image references are ints. 0 is simply the default, and these types load no image.
        /// </summary>
        private int imageId1Field;
        
        private int imageId2Field;
        
        /// <summary>
        /// Accepts any int, including zero or negative, so any limit must be enforced by the code
        /// that uses it.
        /// </summary>
        private int maxTicketsPerBasketField;
        
        private int performanceStatusIdField;
        
        /// <summary>
        /// A count of minutes kept as an int, not a TimeSpan. A value of 15 stays 15, and turning
        /// it into a duration is up to the caller.
        /// </summary>
        private int ticketReserveMinutesField;
        
        /// <summary>
        /// Threshold number kept without range checks. How it relates to SeatsAvailable is not
        /// decided in this class.
        /// </summary>
        private int inventoryAlertThresholdField;
        
        /// <summary>
        /// Stored as plain text; the address format is not validated.
        /// </summary>
        private string alertEmailField;
        
        /// <summary>
        /// The three printing flags are independent. Every combination is accepted, including the
        /// separate-ticket flags set while PrintTickets is false.
        /// </summary>
        private bool printTicketsField;
        
        private bool printSeparateTicketForEachDayField;
        
        private bool printSeparateTicketForEachPerformanceField;
        
        /// <summary>
        /// The option id and the free-text Other value are stored side by side. The class neither
        /// clears nor requires the text based on which id is chosen.
        /// </summary>
        private int ticketPricePrintingOptionIdField;
        
        private string ticketPricePrintingOptionOtherField;
        
        private int waterMarkImageIdField;
        
        /// <summary>
        /// First of eight parallel ticket text slots, each made of text, font, font size and font
        /// style strings. Size and style are kept as text and never parsed here, so a size such as
        /// "12" stays a string.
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
        
        /// <summary>
        /// Eighth and last slot. Adding a ninth needs new fields and properties, and its element
        /// position follows where they are declared.
        /// </summary>
        private string ticketCopy8TextField;
        
        private string ticketCopy8FontField;
        
        private string ticketCopy8FontSizeField;
        
        private string ticketCopy8FontStyleField;
        
        /// <summary>
        /// Another image id, defaulting to 0 like the others.
        /// </summary>
        private int imageMapImageIdField;
        
        /// <summary>
        /// A count carried in the XML. The class does not change it on its own.
        /// </summary>
        private int seatsAvailableField;
        
        /// <summary>
        /// Separate free-text field from InformationBox; neither is derived from the other.
        /// </summary>
        private string boxOfficeInformationBoxField;
        
        /// <summary>
        /// Shares its name with GateBase.GateId, but no link between the two objects is kept or
        /// checked here.
        /// </summary>
        private int gateIdField;
        
        /// <summary>
        /// Flag only; this class has no holder name field to check it against.
        /// </summary>
        private bool requireTicketHolderNameField;
        
        /// <summary>
        /// The header and body image ids are independent ints, each 0 when not supplied.
        /// </summary>
        private int printAtHomeHeaderImageIdField;
        
        private int printAtHomeBodyImageIdField;
        
        /// <summary>
        /// Stored alongside Description. The class does not swap or blank Description when this
        /// flag is set.
        /// </summary>
        private bool useEventDescriptionField;
        
        /// <summary>
        /// A flag on a record that still exists as an object. Filtering out deleted performances is
        /// left to callers.
        /// </summary>
        private bool deletedField;
        
        /// <summary>
        /// Another performance id held as an int. It is 0 when not supplied, and setting it copies
        /// nothing.
        /// </summary>
        private int copyPerformanceIdField;
        
        /// <summary>
        /// Time zone name kept as a string. No DateTime in this class is converted using it.
        /// </summary>
        private string venueTimeZoneField;
        
        /// <summary>
        /// Scan rule flags that are independent of each other. The class does not define which one
        /// wins when both are set.
        /// </summary>
        private bool allowMultiDayScansField;
        
        private bool allowUnlimitedScansField;
        
        /// <summary>
        /// Each property reads and writes its backing field directly with no side effects. The
        /// setters can therefore run in whatever order the elements arrive without affecting one
        /// another.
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
        /// XmlSerializer writes a DateTime according to its Kind. A Local value carries the
        /// machine's UTC offset, a Utc value ends in Z, and an Unspecified value has neither. The
        /// same instant can therefore read back differently depending on how it was created.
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
        /// The getter returns the stored value unchanged. VenueTimeZone is not applied on read.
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
        
        /// <summary>
        /// The setter stores negative or zero values without complaint.
        /// </summary>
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
        /// Text and formatting for slot 1 are independent. Setting the text leaves font, size and
        /// style null until they are set or received.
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
        /// A string rather than a number. Code that renders the ticket must parse it and handle
        /// null or non-numeric text.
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
        
        public int ImageMapImageId {
            get {
                return this.imageMapImageIdField;
            }
            set {
                this.imageMapImageIdField = value;
            }
        }
        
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
        /// Holds whatever gate id was received; it is not checked against any GateBase.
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
        /// Setting this changes only the flag; the object and its other fields stay untouched.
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
        /// Returned exactly as received, with no check against known time zone identifiers.
        /// </summary>
        public string VenueTimeZone {
            get {
                return this.venueTimeZoneField;
            }
            set {
                this.venueTimeZoneField = value;
            }
        }
        
        public bool AllowMultiDayScans {
            get {
                return this.allowMultiDayScansField;
            }
            set {
                this.allowMultiDayScansField = value;
            }
        }
        
        /// <summary>
        /// Independent of AllowMultiDayScans; setting one does not change the other.
        /// </summary>
        public bool AllowUnlimitedScans {
            get {
                return this.allowUnlimitedScansField;
            }
            set {
                this.allowUnlimitedScansField = value;
            }
        }
    }
    /// <summary>
    /// Extends PerformanceBase with one extra value, CanBeDeleted. PerformanceBase names this type
    /// in its XmlInclude, so a Performance can be sent where the base is declared. When written,
    /// its own element follows all inherited ones.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Performance : PerformanceBase {
        
        /// <summary>
        /// Reads as false unless the XML supplies the element, since bool fields default to false.
        /// </summary>
        private bool canBeDeletedField;
        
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
    /// Gate record with an id, audit fields, a name and an access type id. XmlInclude(typeof(Gate))
    /// registers Gate with XmlSerializer for use where GateBase is declared. Like the other records
    /// here, it derives from ObjectBase and adds no logic.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Gate))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GateBase : ObjectBase {
        
        private int gateIdField;
        
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        private string nameField;
        
        /// <summary>
        /// Access type stored as an int with no named mapping in this code; any value is accepted.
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
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// Returns the stored int unchanged; an omitted element leaves it at 0.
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
    /// Scanner record: an int id, audit fields, a Guid identity, a name and description, a gate id
    /// and three timestamps. XmlInclude(typeof(AccessControlScanner)) registers that type with
    /// XmlSerializer. No relation between the int id and the Guid is enforced here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccessControlScanner))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class AccessControlScannerBase : ObjectBase {
        
        private int accessControlScannerIdField;
        
        private System.DateTime createdDtsField;
        
        private int createdUserIdField;
        
        private System.DateTime lastModifiedDtsField;
        
        private int lastModifiedUserIdField;
        
        /// <summary>
        /// A Guid is a value type, so an unset ScannerUid never reads as null. Code that checks
        /// whether one was received cannot test for null.
        /// </summary>
        private System.Guid scannerUidField;
        
        private string nameField;
        
        private string descriptionField;
        
        /// <summary>
        /// Gate id held as an int; the class does not load or check the gate.
        /// </summary>
        private int gateIdField;
        
        /// <summary>
        /// Three DateTime stamps that default to DateTime.MinValue. None is updated by this class
        /// itself.
        /// </summary>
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
        /// XmlSerializer writes a Guid in its standard hyphenated text form and parses it back on
        /// read. Malformed text in the XML makes deserialization fail with an exception.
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
        
        public int GateId {
            get {
                return this.gateIdField;
            }
            set {
                this.gateIdField = value;
            }
        }
        
        /// <summary>
        /// Like the other DateTime properties, the value is stored and returned unchanged, with no
        /// Kind conversion by the property itself.
        /// </summary>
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
        
        /// <summary>
        /// Independent of LastInitDts and LastSyncDts; no order among the three is checked.
        /// </summary>
        public System.DateTime LastPairedDts {
            get {
                return this.lastPairedDtsField;
            }
            set {
                this.lastPairedDtsField = value;
            }
        }
    }
}
