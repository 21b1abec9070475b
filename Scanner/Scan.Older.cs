/*
 * Runs the ticket-scanning screen of a handheld gate scanner. Each barcode is reduced to its
 * digits, validated and then shown as a result with image, text and sound. The constructor builds
 * the controls and then, through Initialize, sets up battery monitoring, the Symbol reader, audio
 * and the status-clear timer. A decoded label flows through BarcodeReader_ReadNotify into the
 * Barcode box, then ProcessBarcode, Validate, and Valid or Invalid, after which the next
 * asynchronous read is issued. Validate asks ServiceManager when the scanner record is online;
 * otherwise it decides locally from Data.Performance and earlier Data.Scan rows, writing a
 * Data.Scan row for every outcome. The shared statusClear timer is set to 15000 ms on failures and
 * reset to 5000 ms by ClearStatus, so each result's display time depends on that order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Status;
using Symbol.Audio;
using Symbol.Barcode;
using Symbol.StandardForms;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public partial class Scan : Form
    {
        #region MethodInvoker Delegate

        /// <summary>
        /// Parameterless delegate type for the anonymous methods passed to Control.Invoke when
        /// battery, display or clock updates arrive off the UI thread.
        /// </summary>
        private delegate void MethodInvoker();

        #endregion

        #region Data Members

        /// <summary>
        /// Created in ConfigureBarcodeReader and set back to null on closing; StartRead checks for
        /// null, so no reads are issued once it is cleared.
        /// </summary>
        private Reader barcodeReader;
        /// <summary>
        /// Single text buffer reused by every asynchronous read, sized for the largest label;
        /// disposed on closing.
        /// </summary>
        private ReaderData barcodeData;
        /// <summary>
        /// Stays null when no audio device is selected or its type is not handled; PlayAudio's
        /// catch then absorbs the failed call.
        /// </summary>
        private Controller audioController;

        /// <summary>
        /// Kept in a field so that the delegate attached in StartRead(true) can be detached in
        /// Scan_Closing.
        /// </summary>
        private EventHandler barcodeReadNotifyHandler;

        /// <summary>
        /// ClearStatus and StatusClearWork use this timer without a null check, so it must exist
        /// before any barcode is processed.
        /// </summary>
        private Timer statusClear;

        /// <summary>
        /// Battery strength notifier; subscribed in LoadResources and unsubscribed and disposed in
        /// Scan_Closing.
        /// </summary>
        private SystemState batterySystemState;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// InitializeComponent must run before Initialize, because Initialize sets text and images
        /// on the controls it creates.
        /// </summary>
        public Scan()
        {
            InitializeComponent();

            Initialize();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Subscribes to battery changes, sets the localized button captions and draws the current
        /// battery icon.
        /// </summary>
        private void LoadResources()
        {
            // The change handler ignores its event arguments and rereads the static
            // SystemState.PowerBatteryStrength.
            batterySystemState = new SystemState(SystemProperty.PowerBatteryStrength);

            batterySystemState.Changed += PowerBatteryStrength_Changed;

            //Load localized resources. 
            ScanTicket.Text = ResourceManager.Buttons.GetString("ScanTicket");
            Back.Text = ResourceManager.Buttons.GetString("Back");
            // Set once here because Changed only reports later changes, not the level at startup.
            BatteryStatus.Image = GetBatteryIcon(SystemState.PowerBatteryStrength);
        }

        /// <summary>
        /// The notification can arrive off the UI thread, so the icon update is marshalled with
        /// Invoke when required.
        /// </summary>
        private void PowerBatteryStrength_Changed(object sender, ChangeEventArgs args)
        {
            if (this.InvokeRequired)
            {
                // We're not in the UI thread, so we need to call Invoke 
                this.Invoke(new MethodInvoker(delegate
                    {
                        //Load battery level icon.  Does not require small device accessibility update.
                        BatteryStatus.Image = GetBatteryIcon(SystemState.PowerBatteryStrength);
                    }));

                // Returning after Invoke keeps the icon from also being set from the non-UI
                // thread.
                return;
            }
            //Load battery level icon.  Does not require small device accessibility update.
            BatteryStatus.Image = GetBatteryIcon(SystemState.PowerBatteryStrength);
        }

        /// <summary>
        /// Maps the battery level to one of five images by equality checks in order. VeryLow gives
        /// bat20, Low bat40, Medium bat60 and High bat80; any other value falls through to bat100.
        /// </summary>
        private static Image GetBatteryIcon(BatteryLevel batteryState)
        {
            // Battery Power less than 20%
            if (batteryState == BatteryLevel.VeryLow)
                return (Image)ResourceManager.Images.GetObject("bat20");

            // Battery Power less than 40%
            if (batteryState == BatteryLevel.Low)
                return (Image)ResourceManager.Images.GetObject("bat40");

            // Battery Power less than 60%
            if (batteryState == BatteryLevel.Medium)
                return (Image)ResourceManager.Images.GetObject("bat60");

            // Battery Power less than 80%
            if (batteryState == BatteryLevel.High)
                return (Image)ResourceManager.Images.GetObject("bat80");

            // Battery Power less than 100%
            return (Image)ResourceManager.Images.GetObject("bat100");
        }

        /// <summary>
        /// Creates the reader and its text buffer, enables it, creates the read handler, limits
        /// Interleaved 2 of 5 labels and arms the first read. Any exception ends setup silently
        /// before the read is armed, so only typed input and the Scan Ticket button remain.
        /// </summary>
        private void ConfigureBarcodeReader()
        {
            try
            {
                //Barcode Scanner
                barcodeReader = new Reader();
                // Text data with the maximum label length, so decoded labels arrive as strings in
                // barcodeData.
                barcodeData = new ReaderData(ReaderDataTypes.Text, ReaderDataLengths.MaximumLabel);
                //Enable Read
                barcodeReader.Actions.Enable();
                //Setup notification handlers.
                barcodeReadNotifyHandler = new EventHandler(BarcodeReader_ReadNotify);
                //Setup decoders
                DecoderAPI decoderConfig = (DecoderAPI)barcodeReader.GetProperties(true)[0].PropInfo.GetValue(barcodeReader, null);
                //Interleaved 2 of 5 Setup
                DecoderAPI.dpI2OF5 i2of5 = decoderConfig.I2OF5;
                // Interleaved 2 of 5 labels shorter than 9 or longer than 25 characters are not
                // decoded; this range includes the 14-character legacy tickets that Validate
                // handles.
                i2of5.MinimumLength = 9; //Minimum Barcode Length
                i2of5.MaximumLength = 25; //Maximum Barcode Length
                //Start Read
                StartRead(true);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Picks an audio device through SelectDevice.Select and builds the matching controller
        /// type.
        /// </summary>
        private void ConfigureAudio()
        {
            Device audioDevice = (Device)SelectDevice.Select(Controller.Title, Device.AvailableDevices);
            // With no device chosen, audioController stays null and every later PlayAudio call
            // fails quietly.
            if (audioDevice == null)
                return;
            try
            {
                switch (audioDevice.AudioType)
                {
                    //Create appropriate instance of Audio controller based on device type
                    case AudioType.Standard:
                        audioController = new StandardAudio(audioDevice);
                        break;
                    case AudioType.Simulated:
                        audioController = new SimulatedAudio(audioDevice);
                        break;
                    default:
                        // Caught at once by the catch below, leaving audioController null for
                        // unknown device types.
                        throw new Symbol.Exceptions.InvalidDataTypeException("Unknown Audio Device Type");
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Plays Valid.wav or Invalid.wav from the application's folder; any failure, such as a
        /// missing file or null controller, is swallowed, so the visual result is still shown.
        /// </summary>
        private void PlayAudio(bool valid)
        {
            try
            {
                // Directory of the running assembly's CodeBase plus a trailing backslash, so the
                // file name can simply be appended.
                String audioDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\";
                if (valid)
                    audioController.PlayWaveFile(audioDir + "Valid.wav");
                else
                    audioController.PlayWaveFile(audioDir + "Invalid.wav");
            }
            catch
            { }
        }

        /// <summary>
        /// With init true, the ReadNotify handler is attached and a read is issued; with false,
        /// only a new read is issued. Each Read is a single asynchronous read, so the handler must
        /// call this again after every label. Calling it with true a second time would attach the
        /// handler twice and process each label twice.
        /// </summary>
        private void StartRead(bool init)
        {
            try
            {
                if (barcodeReader != null)
                {
                    if (init)
                        //Barcode
                        barcodeReader.ReadNotify += barcodeReadNotifyHandler;
                    //Async Barcode Read
                    barcodeReader.Actions.Read(barcodeData);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Stops the timer and restores the 5000 ms default, so a 15000 ms failure interval lasts
        /// for one display only.
        /// </summary>
        private void ClearStatus()
        {
            statusClear.Enabled = false;
            statusClear.Interval = 5000;

            //Clear Status
            try
            {
                StatusImage.Image = null;
                StatusText.Text = string.Empty;
                StatusMessage.Text = string.Empty;
            }
            catch (Exception)
            { }

            // Lets the blank status repaint before the validation that follows in ProcessBarcode.
            Application.DoEvents();
        }

        /// <summary>
        /// Starts the timer; its tick calls ClearStatus, which disables it again, so each start
        /// gives one clear.
        /// </summary>
        private void StatusClearWork()
        {
            statusClear.Enabled = true;
        }

        /// <summary>
        /// Created disabled; it only runs once StatusClearWork enables it after a result is shown.
        /// </summary>
        private void EnableStatusClearNotification()
        {
            statusClear = new Timer();
            statusClear.Tick += new EventHandler(StatusClear_Tick);
            statusClear.Interval = 5000;
        }

        /// <summary>
        /// Clears the old result, finds this scanner's record, validates the scrubbed box text and
        /// shows the outcome. When no scanner record is found, nothing is validated or shown, but
        /// the box is still cleared. If an exception escapes before any result exists, an
        /// ErrorOccurred result is shown; the timer is not started, so it stays until the next scan
        /// clears it.
        /// </summary>
        private void ProcessBarcode()
        {
            ScannerService.ValidateResult validateResult = null;

            ClearStatus();

            // Validate the barcode
            try
            {
                // Look up this scanner
                Data.Scanner scanner = Data.Scanner.GetByScannerUid(ScannerManager.ScannerUid);
                if (scanner != null)
                {
                    // The text is scrubbed again here because the Scan Ticket button path takes
                    // typed text that has not passed through BarcodeScrub.
                    validateResult = Validate(scanner.Online, BarcodeScrub(Barcode.Text));
                    // A missing result is shown as a lost connection with the longer failure
                    // display.
                    if (validateResult != null)
                    {
                        if (validateResult.Successful)
                            Valid(validateResult);
                        else
                        {
                            // Failures stay on screen for 15 seconds instead of 5; ClearStatus
                            // restores the default.
                            statusClear.Interval = 15000;
                            Invalid(validateResult);
                        }
                    }
                    else
                    {
                        statusClear.Interval = 15000;
                        validateResult = new ScannerService.ValidateResult()
                        {
                            Message = ResourceManager.Validation.GetString("ConnectionLost"),
                            Successful = false
                        };
                        Invalid(validateResult);
                    }
                    // Starts the one-shot clear for both success and failure results.
                    StatusClearWork();
                }
                // Empties and refocuses the box so the next typed or scanned code starts clean.
                Barcode.Text = string.Empty;
                Barcode.Focus();
            }
            catch (Exception)
            {
                // Only reports an error when no result was produced; an exception after a result
                // was shown leaves that result as it is.
                if (validateResult == null)
                {
                    validateResult = new ScannerService.ValidateResult()
                    {
                        Message = ResourceManager.Validation.GetString("ErrorOccurred"),
                        Successful = false
                    };
                    Invalid(validateResult);
                }
            }
        }

        /// <summary>
        /// Plays the success sound, then shows the Valid image, the Valid caption and the server or
        /// local message. The three status controls are raised in z-order, and DoEvents forces the
        /// repaint while the read handler is still running.
        /// </summary>
        private void Valid(ScannerService.ValidateResult validateResult)
        {
            //Valid

            try
            {
                PlayAudio(true);
                StatusImage.Image = (Image)ResourceManager.Images.GetObject("Valid");
                StatusText.Text = ResourceManager.Text.GetString("Valid");
                StatusMessage.Text = validateResult.Message;
                StatusImage.BringToFront();
                StatusText.BringToFront();
                StatusMessage.BringToFront();
                Application.DoEvents();
            }
            catch
            { }
        }

        /// <summary>
        /// Same display steps as Valid, but with the failure sound, the Invalid image and the
        /// Invalid caption.
        /// </summary>
        private void Invalid(ScannerService.ValidateResult validateResult)
        {
            try
            {
                PlayAudio(false);
                StatusImage.Image = (Image)ResourceManager.Images.GetObject("Invalid");
                StatusText.Text = ResourceManager.Text.GetString("Invalid");
                StatusMessage.Text = validateResult.Message;
                StatusImage.BringToFront();
                StatusText.BringToFront();
                StatusMessage.BringToFront();
                Application.DoEvents();
            }
            catch
            { }
        }

        /// <summary>
        /// Decides a barcode online through ServiceManager or offline from local data. Online
        /// results are returned as they are; offline, each outcome including rejections is written
        /// as a Data.Scan row and the result is built from that row. Nested catches turn format
        /// errors and other exceptions into rejection rows with different messages.
        /// </summary>
        private ScannerService.ValidateResult Validate(bool online, string barcode)
        {
            Data.Scan scan = null;
            ScannerService.ValidateResult validateResult;
            try
            {
                // An empty code is sent to the outer FormatException catch, which records
                // BarcodeFormatInvalid.
                if (barcode.Length == 0) throw new FormatException();
                // Online, no local row is written and a null service reply becomes ConnectionLost;
                // the offline rules are used only when the scanner record is offline.
                if (online)
                {
                    // Online
                    validateResult = ServiceManager.Validate(ScannerManager.ScannerUid, barcode);
                    if (validateResult != null)
                        return validateResult;
                    else
                    {
                        validateResult = new ScannerService.ValidateResult()
                        {
                            Message = ResourceManager.Validation.GetString("ConnectionLost"),
                            Successful = false
                        };
                        return validateResult;
                    }
                }
                // fall-through

                try
                {
                    // Offline
                    if (ScannerManager.AllowOfflineScans)
                    {
                        int performanceId = 0;
                        // Exactly 14 characters marks a legacy ticket, decided only by
                        // previous-scan lookup; any other length is descrambled to find its
                        // performance.
                        if (barcode.Length == 14)
                        {
                            if (ScannerManager.AllowLegacyScans)
                            {
                                // Any record returned for this barcode counts as an earlier
                                // admission and makes this scan a duplicate.
                                Data.Scan previousScan = Data.Scan.GetByBarcodeSuccessful(barcode, true);
                                if (previousScan != null)
                                {
                                    // Duplicate
                                    Data.Scan record = new Data.Scan();
                                    record.Barcode = barcode;
                                    record.Successful = false;
                                    record.Message = ResourceManager.Validation.GetString("TicketAlreadyScanned");
                                    record.UtcTime = DateTime.UtcNow;
                                    scan = Data.Scan.Insert(record);
                                }
                                else
                                {
                                    // First Scan
                                    Data.Scan record = new Data.Scan();
                                    record.Barcode = barcode;
                                    record.Successful = true;
                                    record.Message = ResourceManager.Validation.GetString("OfflineLegacyScan");
                                    record.UtcTime = DateTime.UtcNow;
                                    scan = Data.Scan.Insert(record);
                                }
                            }
                            else
                            {
                                // Legacy barcode scans are not allowed and this is a 14-digit barcode skier ticket
                                Data.Scan record = new Data.Scan();
                                record.Barcode = barcode;
                                record.Successful = false;
                                record.Message = ResourceManager.Validation.GetString("OfflineLegacyScanNotAllowed");
                                record.UtcTime = DateTime.UtcNow;
                                scan = Data.Scan.Insert(record);
                            }
                        }
                        else
                        {
                            // Characters 3 to 6 of the descrambled code give the performance id;
                            // for example "1230042…" yields "0042", which is 42. A non-numeric
                            // slice throws FormatException, caught by the inner catch.
                            string unscrambledBarcode = LorleTec.Obnevio.AccessControl.Scanner.Barcode.DescrambleSkiDataBarcode(barcode);
                            performanceId = Convert.ToInt32(unscrambledBarcode.Substring(3, 4));
                            Data.Performance performance = Data.Performance.GetByPerformanceId(performanceId);
                            if (performance != null)
                            {
                                // Both window ends are inclusive and compared against UTC now, so
                                // ScanStart and ScanEnd must be stored in UTC.
                                if (performance.ScanStart <= DateTime.UtcNow && performance.ScanEnd >= DateTime.UtcNow)
                                {
                                    Data.Scan previousScan = Data.Scan.GetByBarcodeSuccessful(barcode, true);
                                    if (previousScan != null)
                                    {
                                        if (performance.AllowMultiDayScans)
                                        {
                                            // Compares UTC calendar dates: if today is the same as
                                            // or earlier than the earlier scan's date, it is a
                                            // duplicate. A scan at 23:50 UTC followed by one at
                                            // 00:10 UTC counts as a new day.
                                            if (DateTime.UtcNow.Date.CompareTo(previousScan.UtcTime.Date) <= 0)
                                            {
                                                // Same day for scan - duplicate
                                                Data.Scan record = new Data.Scan();
                                                record.Barcode = barcode;
                                                record.Successful = false;
                                                record.Message = ResourceManager.Validation.GetString("TicketAlreadyScanned");
                                                record.UtcTime = DateTime.UtcNow;
                                                scan = Data.Scan.Insert(record);
                                            }
                                            else
                                            {
                                                // New day for scan
                                                Data.Scan record = new Data.Scan();
                                                record.Barcode = barcode;
                                                record.Successful = true;
                                                record.Message = ResourceManager.Validation.GetString("OfflineScan");
                                                record.UtcTime = DateTime.UtcNow;
                                                scan = Data.Scan.Insert(record);
                                            }
                                        }
                                        else
                                        {
                                            // Duplicate
                                            Data.Scan record = new Data.Scan();
                                            record.Barcode = barcode;
                                            record.Successful = false;
                                            record.Message = ResourceManager.Validation.GetString("TicketAlreadyScanned");
                                            record.UtcTime = DateTime.UtcNow;
                                            scan = Data.Scan.Insert(record);
                                        }
                                    }
                                    else
                                    {
                                        // First Scan
                                        Data.Scan record = new Data.Scan();
                                        record.Barcode = barcode;
                                        record.Successful = true;
                                        record.Message = ResourceManager.Validation.GetString("OfflineScan");
                                        record.UtcTime = DateTime.UtcNow;
                                        scan = Data.Scan.Insert(record);
                                    }
                                }
                                else
                                {
                                    // Outside the date/time validity
                                    Data.Scan record = new Data.Scan();
                                    record.Barcode = barcode;
                                    record.Successful = false;
                                    record.Message = ResourceManager.Validation.GetString("InvalidDateTimeValidity");
                                    record.UtcTime = DateTime.UtcNow;
                                    scan = Data.Scan.Insert(record);
                                }
                            }
                            else
                            {
                                // Performance not found in device's list of valid performances
                                Data.Scan record = new Data.Scan();
                                record.Barcode = barcode;
                                record.Successful = false;
                                record.Message = ResourceManager.Validation.GetString("InvalidPerformance");
                                record.UtcTime = DateTime.UtcNow;
                                scan = Data.Scan.Insert(record);
                            }
                        }
                    }
                    else
                    {
                        // Offline Scanning Is Not Allowed
                        Data.Scan record = new Data.Scan();
                        record.Barcode = barcode;
                        record.Successful = false;
                        record.Message = ResourceManager.Validation.GetString("OfflineScanNotAllowed");
                        record.UtcTime = DateTime.UtcNow;
                        scan = Data.Scan.Insert(record);
                    }
                }
                catch (FormatException)
                {
                    // Offline format errors, such as a non-numeric performance slice, are recorded
                    // with the offending barcode appended on a new line.
                    Data.Scan record = new Data.Scan();
                    record.Barcode = barcode;
                    record.Successful = false;
                    record.Message = ResourceManager.Validation.GetString("BarcodeFormatInvalidOffline") + Environment.NewLine + "Barcode: " + barcode;
                    record.UtcTime = DateTime.UtcNow;
                    scan = Data.Scan.Insert(record);
                }
                catch (Exception)
                {
                    // The null check keeps an already inserted row instead of writing a second one
                    // for the same scan.
                    if (scan == null)
                    {
                        Data.Scan record = new Data.Scan();
                        record.Barcode = barcode;
                        record.Successful = false;
                        record.Message = ResourceManager.Validation.GetString("ErrorOccurredOffline");
                        record.UtcTime = DateTime.UtcNow;
                        scan = Data.Scan.Insert(record);
                    }
                }
            }
            catch (FormatException)
            {
                // Reached by the empty-barcode check and by FormatExceptions from the online call.
                if (scan == null)
                {
                    Data.Scan record = new Data.Scan();
                    record.Barcode = barcode;
                    record.Successful = false;
                    record.Message = ResourceManager.Validation.GetString("BarcodeFormatInvalid") + Environment.NewLine + "Barcode: " + barcode;
                    record.UtcTime = DateTime.UtcNow;
                    scan = Data.Scan.Insert(record);
                }
            }
            catch (Exception)
            {
                // Catches online failures and exceptions raised by the inner catch handlers,
                // recording a generic ErrorOccurred row if none exists yet.
                if (scan == null)
                {
                    Data.Scan record = new Data.Scan();
                    record.Barcode = barcode;
                    record.Successful = false;
                    record.Message = ResourceManager.Validation.GetString("ErrorOccurred");
                    record.UtcTime = DateTime.UtcNow;
                    scan = Data.Scan.Insert(record);
                }
            }
            // If every insert failed, scan is null and this throws; ProcessBarcode's catch then
            // shows ErrorOccurred.
            return new ScannerService.ValidateResult() { Successful = scan.Successful, Message = scan.Message };
        }

        /// <summary>
        /// Runs setup in a fixed order: resources and battery monitoring, reader, audio, the status
        /// timer, then autosuggest off for the barcode box.
        /// </summary>
        private void Initialize()
        {
            // Load resources
            LoadResources();
            // Configure barcode reader
            ConfigureBarcodeReader();
            // Configure audio
            ConfigureAudio();

            // Clear status messages
            EnableStatusClearNotification();

            // Turn off autosuggest -- bug in compact framework
            Interop.SetAutoSuggest(Barcode, false);
        }

        /// <summary>
        /// Updates the display on the main window of the scanner.
        /// </summary>
        public void UpdateScannerDisplay()
        {
            // Public and callable from any thread; the logo and connection-status update is
            // written twice, once for the Invoke path and once for the UI thread, so a change must
            // be made in both.
            if (this.InvokeRequired)
            {
                // We're not in the UI thread, so we need to call Invoke 
                this.Invoke(new MethodInvoker(delegate
                    {
                        // Load new logo.
                        Logo.Image = ScannerManager.Logo;

                        // Load connection status icon.  Requires small device accessibility update.
                        if (ScannerManager.Online)
                        {
                            ConnStatusImage.Image = (Image)ResourceManager.Images.GetObject("Valid");
                            ConnStatusText.Text = ResourceManager.Text.GetString("Connected");
                            
                        }
                        else
                        {
                            ConnStatusImage.Image = (Image)ResourceManager.Images.GetObject("Warning");
                            ConnStatusText.Text = ResourceManager.Text.GetString("Disconnected");                            
                        }
                    }));
            }
            else
            {
                // We're in the UI thread, so we can do what we want
                // Load new logo.
                Logo.Image = ScannerManager.Logo;

                // Load connection status icon.  Requires small device accessibility update.
                if (ScannerManager.Online)
                {
                    ConnStatusImage.Image = (Image)ResourceManager.Images.GetObject("Valid");
                    ConnStatusText.Text = ResourceManager.Text.GetString("Connected");
                }
                else
                {
                    ConnStatusImage.Image = (Image)ResourceManager.Images.GetObject("Warning");
                    ConnStatusText.Text = ResourceManager.Text.GetString("Disconnected");
                }
            }

            // Runs after either branch so the new logo and status repaint at once.
            Application.DoEvents();
        }

        /// <summary>
        /// Removes every run of non-digits, so "12-34 $56" becomes "123456". When nothing is left,
        /// as with "ABC" or an empty string, the raw input is returned unchanged. A null input
        /// makes Replace throw and comes back as null.
        /// </summary>
        private string BarcodeScrub(string barcode)
        {
            string text = null;
            try
            {
                // Scrubber for any scan ID's with "-","$", " " or an characters.
                var regex = new Regex(@"\D+");
                text = regex.Replace(barcode, "");
            }
            catch
            { }
            finally
            {
                // When all else fails return the text fromt eh barcode reader directly
                if (string.IsNullOrEmpty(text))
                    text = barcode;
            }
            // Never empty unless the input was empty, because the finally block falls back to the
            // raw text.
            return text;
        }

        #endregion

        #region Events

        /// <summary>
        /// Fires once after a result is shown; ClearStatus disables the timer again.
        /// </summary>
        private void StatusClear_Tick(object sender, EventArgs e)
        {
            ClearStatus();
        }

        /// <summary>
        /// Raised when an asynchronous read completes. Only a non-null SUCCESS result is processed,
        /// and the next read is issued only inside that branch.
        /// </summary>
        private void BarcodeReader_ReadNotify(object sender, EventArgs e)
        {
            try
            {
                Symbol.Generic.ReaderData readerData = barcodeReader.GetNextReaderData();
                if ((readerData != null) && (readerData.Result == Symbol.Results.SUCCESS))
                {
                    // Putting the scrubbed text in the box lets ProcessBarcode treat scanned and
                    // typed codes the same way.
                    Barcode.Text = BarcodeScrub(readerData.Text);
                    ProcessBarcode();
                    // The next read is issued only after processing, so a second label is not
                    // taken while one is being validated.
                    StartRead(false);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Manual path: validates whatever is currently typed in the box.
        /// </summary>
        private void ScanBarcode_Click(object sender, EventArgs e)
        {
            ProcessBarcode();
        }

        /// <summary>
        /// Closing raises the Closing event, whose handler releases the reader, audio and battery
        /// resources.
        /// </summary>
        private void Back_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Releases the hardware resources in order and nulls each field so later calls see them as
        /// gone. Any exception skips the remaining steps.
        /// </summary>
        private void Scan_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clean up barcode resources
            try
            {
                //Barcode    
                if (barcodeReader != null)
                {
                    // Detached before Disable and Dispose so that no further completion reaches
                    // the handler.
                    barcodeReader.ReadNotify -= barcodeReadNotifyHandler;
                    //Disable Read
                    barcodeReader.Actions.Disable();
                    //Dispose
                    barcodeReader.Dispose();
                    barcodeReader = null;
                }
                //Barcode Data   
                if (barcodeData != null)
                {
                    barcodeData.Dispose();
                    barcodeData = null;
                }
                // Audio
                if (audioController != null)
                {
                    audioController.Dispose();
                    audioController = null;
                }

                // Battery
                if (batterySystemState != null)
                {
                    // Unsubscribed before disposal so that no battery update reaches a closing
                    // form.
                    batterySystemState.Changed -= PowerBatteryStrength_Changed;
                    batterySystemState.Dispose();
                    batterySystemState = null;
                }

                // Stops the half-second clock updates once the form is closing.
                ClockTimer.Enabled = false;
            }
            catch
            { }
         }

        /// <summary>
        /// Runs every 500 ms, so the seconds shown lag real time by at most half a second; the text
        /// has a leading space before the local long time.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // We're not in the UI thread, so we need to call Invoke 
                this.Invoke(new MethodInvoker(delegate
                    {
                        Clock.Text = " " + DateTime.Now.ToLongTimeString();
                    }));

                return;
            }
             
            Clock.Text = " " + DateTime.Now.ToLongTimeString();
        }

        #endregion

    }
}
