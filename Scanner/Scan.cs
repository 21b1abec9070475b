using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsMobile.Status;
using Symbol.Audio;
using Symbol.Barcode;
using SSR=LorleTec.Obnevio.AccessControl.Scanner.ScannerService;
using BarcodeType=LorleTec.Obnevio.AccessControl.Scanner.Barcode.BarcodeType;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Full-screen scanning form. It takes barcodes from the Symbol reader or from typed text
    /// submitted with Enter, validates them online or against the local scan store, and shows the
    /// result with an image, text and sound, alongside connection, battery and clock indicators.
    /// </summary>
    public class Scan : Form
    {
        #region delegates
        /// <summary>
        /// Parameterless delegate for the lambdas passed to Invoke.
        /// </summary>
        private delegate void MethodInvoker();
        #endregion

        #region Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox Barcode;
        private System.Windows.Forms.Label StatusMessage;
        private System.Windows.Forms.PictureBox StatusImage;
        private System.Windows.Forms.Label StatusText;
        private System.Windows.Forms.Timer ClockTimer;
        private System.Windows.Forms.Label Clock;
        private System.Windows.Forms.PictureBox BatteryStatus;
        private System.Windows.Forms.PictureBox ScanningModeImage;
        private System.Windows.Forms.PictureBox Quit;
        private System.Windows.Forms.Label ConnStatusText;
        private System.Windows.Forms.PictureBox ConnStatusImage;
        private System.Windows.Forms.PictureBox ZoomMessage;
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Label BarcodeLabel;
        private System.Windows.Forms.Timer statusClear;
        private Symbol.Barcode.Reader barcodeReader;
        private Symbol.Barcode.ReaderData barcodeData;
        private Symbol.Audio.Controller audioController;
        private System.EventHandler barcodeReadNotifyHandler;
        private Microsoft.WindowsMobile.Status.SystemState batterySystemState;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Scan()
        {
            InitializeComponent();

            Initialize();
        }

        #endregion

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the screen's controls
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Scan));
            this.Barcode = new System.Windows.Forms.TextBox();
            this.StatusMessage = new System.Windows.Forms.Label();
            this.StatusImage = new System.Windows.Forms.PictureBox();
            this.StatusText = new System.Windows.Forms.Label();
            this.ClockTimer = new System.Windows.Forms.Timer();
            this.Clock = new System.Windows.Forms.Label();
            this.BatteryStatus = new System.Windows.Forms.PictureBox();
            this.ScanningModeImage = new System.Windows.Forms.PictureBox();
            this.Quit = new System.Windows.Forms.PictureBox();
            this.ConnStatusText = new System.Windows.Forms.Label();
            this.ConnStatusImage = new System.Windows.Forms.PictureBox();
            this.ZoomMessage = new System.Windows.Forms.PictureBox();
            this.Back = new System.Windows.Forms.Button();
            this.BarcodeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Barcode
            // 
            this.Barcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.Barcode.Location = new System.Drawing.Point(3, 35);
            this.Barcode.Name = "Barcode";
            this.Barcode.Size = new System.Drawing.Size(234, 29);
            this.Barcode.TabIndex = 0;
            this.Barcode.WordWrap = false;
            this.Barcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Barcode_KeyPress);
            // 
            // StatusMessage
            // 
            this.StatusMessage.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.StatusMessage.Location = new System.Drawing.Point(3, 208);
            this.StatusMessage.Name = "StatusMessage";
            this.StatusMessage.Size = new System.Drawing.Size(234, 60);
            this.StatusMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // StatusImage
            // 
            this.StatusImage.BackColor = System.Drawing.Color.Transparent;
            this.StatusImage.Location = new System.Drawing.Point(64, 68);
            this.StatusImage.Name = "StatusImage";
            this.StatusImage.Size = new System.Drawing.Size(110, 110);
            this.StatusImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // StatusText
            // 
            this.StatusText.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.StatusText.Location = new System.Drawing.Point(0, 180);
            this.StatusText.Name = "StatusText";
            this.StatusText.Size = new System.Drawing.Size(240, 29);
            this.StatusText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ClockTimer
            // 
            this.ClockTimer.Enabled = true;
            this.ClockTimer.Interval = 500;
            this.ClockTimer.Tick += new System.EventHandler(this.ClockTimer_Tick);
            // 
            // Clock
            // 
            this.Clock.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.Clock.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Clock.Location = new System.Drawing.Point(83, 9);
            this.Clock.Name = "Clock";
            this.Clock.Size = new System.Drawing.Size(74, 23);
            this.Clock.Text = "99:09:09 PM";
            // 
            // BatteryStatus
            // 
            this.BatteryStatus.Location = new System.Drawing.Point(190, 294);
            this.BatteryStatus.Name = "BatteryStatus";
            this.BatteryStatus.Size = new System.Drawing.Size(45, 23);
            // 
            // ScanningModeImage
            // 
            this.ScanningModeImage.Location = new System.Drawing.Point(157, 2);
            this.ScanningModeImage.Name = "ScanningModeImage";
            this.ScanningModeImage.Size = new System.Drawing.Size(80, 26);
            this.ScanningModeImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Quit
            // 
            this.Quit.Image = ((System.Drawing.Image)(resources.GetObject("Quit.Image")));
            this.Quit.Location = new System.Drawing.Point(0, 294);
            this.Quit.Name = "Quit";
            this.Quit.Size = new System.Drawing.Size(57, 23);
            this.Quit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.Quit.Visible = false;
            this.Quit.Click += new System.EventHandler(this.Quit_Click);
            // 
            // ConnStatusText
            // 
            this.ConnStatusText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.ConnStatusText.Location = new System.Drawing.Point(36, 9);
            this.ConnStatusText.Name = "ConnStatusText";
            this.ConnStatusText.Size = new System.Drawing.Size(52, 15);
            this.ConnStatusText.Text = "OFFLINE";
            // 
            // ConnStatusImage
            // 
            this.ConnStatusImage.Location = new System.Drawing.Point(5, 3);
            this.ConnStatusImage.Name = "ConnStatusImage";
            this.ConnStatusImage.Size = new System.Drawing.Size(25, 26);
            this.ConnStatusImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // ZoomMessage
            // 
            this.ZoomMessage.Enabled = false;
            this.ZoomMessage.Image = ((System.Drawing.Image)(resources.GetObject("ZoomMessage.Image")));
            this.ZoomMessage.Location = new System.Drawing.Point(212, 269);
            this.ZoomMessage.Name = "ZoomMessage";
            this.ZoomMessage.Size = new System.Drawing.Size(25, 26);
            this.ZoomMessage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ZoomMessage.Visible = false;
            this.ZoomMessage.Click += new System.EventHandler(this.ZoomMessage_Click);
            // 
            // Back
            // 
            this.Back.Location = new System.Drawing.Point(3, 293);
            this.Back.Name = "Back";
            this.Back.Size = new System.Drawing.Size(72, 22);
            this.Back.TabIndex = 10;
            this.Back.Text = "Back";
            this.Back.Click += new System.EventHandler(this.Back_Click);
            // 
            // BarcodeLabel
            // 
            this.BarcodeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.BarcodeLabel.Location = new System.Drawing.Point(0, 270);
            this.BarcodeLabel.Name = "BarcodeLabel";
            this.BarcodeLabel.Size = new System.Drawing.Size(240, 17);
            // 
            // Scan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.Clock);
            this.Controls.Add(this.BarcodeLabel);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.ZoomMessage);
            this.Controls.Add(this.ConnStatusText);
            this.Controls.Add(this.Quit);
            this.Controls.Add(this.ScanningModeImage);
            this.Controls.Add(this.BatteryStatus);
            this.Controls.Add(this.ConnStatusImage);
            this.Controls.Add(this.StatusText);
            this.Controls.Add(this.StatusImage);
            this.Controls.Add(this.StatusMessage);
            this.Controls.Add(this.Barcode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Scan";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.Scan_Activated);
            this.GotFocus += new System.EventHandler(this.Scan_GotFocus);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Scan_Closing);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Loads the screens resources and initializes them
        /// </summary>
        private void LoadResources()
        {
            // Held in a field so the notifier stays referenced and keeps raising Changed while the
            // form lives.
            batterySystemState = new SystemState(SystemProperty.PowerBatteryStrength);
            batterySystemState.Changed += new ChangeEventHandler(this.PowerBatteryStrength_Changed);

            // Changed fires only on later changes, so the current level is shown once here.
            BatteryStatus.Image = GetBatteryIcon(SystemState.PowerBatteryStrength);
        }

        /// <summary>
        /// For Tornerel barcodes, while Tornerel is in use, the key gets a "Tornerel" prefix;
        /// for example, "ConnectionLost" becomes "TornerelConnectionLost".
        /// </summary>
        private string GetProprietaryMessage(string msgType, string barcode)
        {
            BarcodeType bcType = LorleTec.Obnevio.AccessControl.Scanner.Barcode.getBarcodeTypeByBarcode(barcode);
            if (Tornerel.usesTornerel && bcType == BarcodeType.Tornerel)
            {
                return ResourceManager.Validation.GetString("Tornerel" + msgType);

            }
            else
            {
                return ResourceManager.Validation.GetString(msgType);
            }
        }

        #region Event Defs
        /// <summary>
        /// Handles the PowerBatteryStrength change event from the phone
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void PowerBatteryStrength_Changed(object sender, ChangeEventArgs args)
        {
            // Crash log reported this method can be invoked on a different thread, which would
            // lead to a runtime thread access exception, so in this case we perform an invoke
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(()=>
                    {
                        this.BatteryStatus.Image = GetBatteryIcon(SystemState.PowerBatteryStrength);
                    }));
                // Returns so the update is not repeated on the calling thread.
                return;
            }

            this.BatteryStatus.Image = GetBatteryIcon(SystemState.PowerBatteryStrength);
        }
        #endregion

        #region Barcode Methods
        /// <summary>
        /// Gets the embedded battery icon assestated with the battery strength
        /// </summary>
        /// <param name="batteryState">A Microsoft.WindowsMobile.Status.BatteryLevel value indicating the battery level</param>
        /// <returns>A system.Drawing Image containing the battery icon</returns>
        private static Image GetBatteryIcon(Microsoft.WindowsMobile.Status.BatteryLevel batteryState)
        {
            // Any level not listed, including the highest, maps to bat100.
            if (batteryState == Microsoft.WindowsMobile.Status.BatteryLevel.VeryLow)
                return (Image)ResourceManager.Images.GetObject("bat20");
            else if (batteryState == Microsoft.WindowsMobile.Status.BatteryLevel.Low)
                return (Image)ResourceManager.Images.GetObject("bat40");
            else if (batteryState == Microsoft.WindowsMobile.Status.BatteryLevel.Medium)
                return (Image)ResourceManager.Images.GetObject("bat60");
            else if (batteryState == Microsoft.WindowsMobile.Status.BatteryLevel.High)
                return (Image)ResourceManager.Images.GetObject("bat80");
            else
                return (Image)ResourceManager.Images.GetObject("bat100");
        }

        /// <summary>
        /// Configures barcode reader
        /// </summary>
        private void ConfigureBarcodeReader()
        {
            try
            {
                //Create default reader
                this.barcodeReader = new Symbol.Barcode.Reader();

                //Make a new Barcode Reader Data Object and initalize it
                this.barcodeData = new Symbol.Barcode.ReaderData(
                    Symbol.Barcode.ReaderDataTypes.Text, Symbol.Barcode.ReaderDataLengths.MaximumLabel);

                //Enable the reader subsystem
                barcodeReader.Actions.Enable();

                //Event handling
                this.barcodeReadNotifyHandler = new EventHandler(this.BarcodeReader_ReadNotify);

                //Decoder min, max sizes
                SetDecoders();
            }
            catch (Exception ex)
            {
                // On failure barcodeReader can be left null, and StartRead and StopRead then do
                // nothing.
                Error.HandleError(this.Name + " ConfigureBarcodeReader", ex);
            }
        }

        /// <summary>
        /// Sets the minimum and maximum lengths of the I2OF5 and CODE128 decoders
        /// </summary>
        private void SetDecoders()
        {
            Symbol.Barcode.DecoderAPI.dpI2OF5 i2of5Settings = this.barcodeReader.Decoders.I2OF5;
            Symbol.Barcode.DecoderAPI.dpCODE128 code128Settings = this.barcodeReader.Decoders.CODE128;

            // Symbols outside these lengths are not decoded: I2OF5 takes 9 to 25 characters, Code
            // 128 takes 8 to 25.
            i2of5Settings.MinimumLength = 9;
            i2of5Settings.MaximumLength = 25;

            code128Settings.MinimumLength = 8;
            code128Settings.MaximumLength = 25;
        }

        /// <summary>
        /// Configures the barcode scanner audio
        /// </summary>
        private void ConfigureAudio()
        {
            Symbol.Audio.Device device = (Symbol.Audio.Device)Symbol.StandardForms.SelectDevice.Select(
                Symbol.Audio.Controller.Title, Symbol.Audio.Device.AvailableDevices);
            // With no device chosen, audioController stays null, and later sound calls throw into
            // their callers' catch blocks.
            if (device == null)
            {
                return;
            }

            try
            {
                switch (device.AudioType)
                {
                    case AudioType.Standard:
                        audioController = new Symbol.Audio.StandardAudio(device);
                        break;
                    case AudioType.Simulated:
                        audioController = new Symbol.Audio.SimulatedAudio(device);
                        break;
                    default:
                        // Any other audio type is logged through the catch and also leaves
                        // audioController null.
                        throw (new Symbol.Exceptions.InvalidDataTypeException("Unknown Audio Device Type"));
                }
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " ConfigureAudio", ex);
            }
        }

        /// <summary>
        /// Plays valid or invalid wave file based on specified boolean
        /// </summary>
        /// <param name="valid">Whether or not audio should be valid or invalid</param>
        private void PlayAudio(bool valid)
        {
            try
            {
                // The wave files are looked up in the directory of the executing assembly.
                string path = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + "\\";
                if (valid)
                {
                    this.audioController.PlayWaveFile(path + @"Valid.wav");
                }
                else
                {
                    this.audioController.PlayWaveFile(path + @"Invalid.wav");
                }
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " PlayAudio", ex);
            }
        }

        /// <summary>
        /// Starts barcode reader, used both for normal usage as well as device wakeup scenarios
        /// </summary>
        /// <param name="init">Boolean indicating whether or not to perform reader initializations</param>
        public void StartRead(bool init)
        {
            try
            {
                if (barcodeReader != null)
                {
                    // Enable and the decoder lengths are reapplied on every start so they hold
                    // after a wake-up or a StopRead.
                    this.barcodeReader.Actions.Enable();

                    //Decoder min, max sizes
                    SetDecoders();

                    // Pass true only when the handler is not attached, that is, on first start or
                    // after StopRead. Passing true twice attaches it twice, and each read is then
                    // processed twice.
                    if (init)
                    {
                        this.barcodeReader.ReadNotify += this.barcodeReadNotifyHandler;
                    }

                    // Each Read call arms a single read into the shared barcodeData. The handler
                    // re-arms by calling StartRead(false).
                    this.barcodeReader.Actions.Read(this.barcodeData);
                }
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " StartRead", ex);
            }
        }

        /// <summary>
        /// Stops barcode reader
        /// </summary>
        private void StopRead()
        {
            // After this, StartRead(true) is needed to receive reads again.
            if (barcodeReader != null)
            {
                this.barcodeReader.Actions.Disable();
                this.barcodeReader.ReadNotify -= this.barcodeReadNotifyHandler;
            }
        }

        /// <summary>
        /// Clears status fields and resets the status clear timer to 5 seconds
        /// </summary>
        private void ClearStatus()
        {
            // The timer runs again only after StatusClearWork enables it.
            this.statusClear.Enabled = false;
            this.statusClear.Interval = 5000; /*5 seconds*/

            try
            {
                this.StatusImage.Image = null;
                this.StatusText.Text = string.Empty;
                this.StatusMessage.Text = string.Empty;
                this.BarcodeLabel.Text = string.Empty;
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " ClearStatus", ex);
            }

            // Pumps messages so the cleared screen paints before validation, which may block on
            // the web service.
            Application.DoEvents();
        }

        public void StatusClearWork()
        {
            this.statusClear.Enabled = true;
        }

        /// <summary>
        /// Configures the status clear system timer
        /// </summary>
        private void EnableStatusClearNotification()
        {
            // This timer is used to clear the status...
            statusClear = new Timer();
            statusClear.Tick += new EventHandler(statusClear_Tick);
            statusClear.Interval = 5000; /*5 seconds*/
        }

        /// <summary>
        /// Palms off to ValidateSwitch(), displays result to user, sets status image and audio
        /// </summary>
        private void ProcessBarcode()
        {
            // Reader input was already scrubbed in BarcodeReader_ReadNotify. Scrubbing here covers
            // text typed and submitted with Enter.
            string strBarcode = BarcodeScrub(Barcode.Text);

            SSR.ValidateResult validateResult = null;

            // Store "pre-validate" scanner mode in the event we switch to a "reentry"-validated scan, need to capture this initial "mode"
            ScanType scanType = (ScanType)ScannerManager.Mode;
            // scanType is read only by the fallback result built when validation throws. In Entry
            // mode, a ticket whose last successful scan was taken in Entry mode is reported there
            // as a re-entry.
            if (ScannerManager.Mode == (int)ScanType.Entry && isLastScanEntry(strBarcode) == true)
            {
                scanType = ScanType.Reentry;
            }

            // ClearStatus disables statusClear and resets it to 5 seconds. It has to run before
            // the failure branches below raise the interval to 15 seconds; if it ran after them,
            // every failure would drop back to 5 seconds.
            ClearStatus();

            ScanValidationStatus status = ScanValidationStatus.Unknown;
            try
            {
                Data.Scanner scanner = Data.Scanner.GetByScannerUid(ScannerManager.ScannerUid);
                if (scanner != null)
                {
                    validateResult = ValidateSwitch(scanner.Online, strBarcode);
                    // A null result is treated below as a lost connection, using the Tornerel
                    // wording for Tornerel barcodes.
                    if (validateResult != null)
                    {
                        if (validateResult.Successful)
                        {
                            //Successful must be checked before ScanType as service may have returned successful reentry
                            if (validateResult.ScanType == (int)ScanType.Reentry)
                            {
                                status = ScanValidationStatus.Reentry;
                            }
                            else
                            {
                                status = ScanValidationStatus.Valid;
                            }
                        }
                        else
                        {
                            //Give extra time to reread failures...
                            statusClear.Interval = 15000;

                            if (validateResult.IsError)
                            {
                                status = ScanValidationStatus.Error;
                            }
                            else
                            {
                                status = ScanValidationStatus.Invalid;
                            }
                        }
                    }
                    else
                    {
                        //Give extra time to reread failures...
                        statusClear.Interval = 15000;

                        //Was not able to validate, indicate error
                        validateResult = new SSR.ValidateResult()
                        {
                            Message = GetProprietaryMessage("ConnectionLost", strBarcode),
                            Successful = false, IsError = true
                        };
                        status = ScanValidationStatus.Error;
                    }
                }
                else
                {
                    // No scanner is stored: shown as the error below, like corrupt data.
                    throw new InvalidOperationException("No scanner is stored for " + ScannerManager.ScannerUid);
                }
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " ProcessBarcode", ex);

                //If barcode failed to validate due to corrupt data
                if (validateResult == null)
                {
                    // This result is built only when nothing was assigned before the exception.
                    // Its ScanType is the pre-validation mode captured above.
                    validateResult = new SSR.ValidateResult()
                    {
                        Message = GetProprietaryMessage("ErrorOccurred", strBarcode),
                        Successful = false,
                        ScanType = (int)scanType,
                        IsError = true
                    };
                    status = ScanValidationStatus.Error;
                }
            }
            finally
            {
                // The finally always shows a result, empties the box and refocuses it, so the next
                // scan or keystroke starts clean even after an exception.
                SetStatus(validateResult, new ScanStatus(status), strBarcode);
                // The result stays for the interval set above, then the status clear timer
                // empties it.
                StatusClearWork();

                Barcode.Text = string.Empty;
                Barcode.Focus();
            }
        }

        /// <summary>
        /// Sets status field appropriate color, message text, and system sound
        /// </summary>
        /// <param name="validateResult">The result object from the server that the barcode validated on</param>
        /// <param name="status">The status (valid, invalid, or error) from Validate()</param>
        /// <param name="barcode">The sanitized barcode string, which has first been processed by BarcodeScrub()</param>
        private void SetStatus(SSR.ValidateResult validateResult, ScanStatus status, string barcode)
        {
            try
            {
                // The sound has its own try so a missing controller or wave file does not stop the
                // result from showing. audioController stays null when ConfigureAudio found no
                // device.
                try
                {
                    this.audioController.PlayWaveFile(status.AudioFileLocation);
                }
                catch (Exception ex)
                {
                    Error.HandleError(this.Name + " SetStatus", ex);
                }

                this.StatusImage.Image = status.Image;
                this.StatusText.ForeColor = status.FontColor;
                this.StatusText.Text = status.Description;

                this.StatusMessage.Text = validateResult.Message;
                this.StatusMessage.ForeColor = status.FontColor;

                this.BarcodeLabel.Text = "Barcode: #" + barcode;

                // Brought forward in this order, the barcode label ends topmost and no result
                // control stays behind another control.
                this.StatusImage.BringToFront();
                this.StatusText.BringToFront();
                this.StatusMessage.BringToFront();
                this.BarcodeLabel.BringToFront();

                // Forces a repaint now, because the reader handler starts the next read straight
                // after this.
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " SetStatus", ex);
            }
        }

        /// <summary>
        /// Tornerel barcodes go to ValidateTornerel only while usesTornerel is set. Otherwise
        /// they go through Validate like any other type.
        /// </summary>
        private SSR.ValidateResult ValidateSwitch(bool online, string barcode)
        {
            BarcodeType bcType = LorleTec.Obnevio.AccessControl.Scanner.Barcode.getBarcodeTypeByBarcode(barcode);
            if (Tornerel.usesTornerel && bcType == BarcodeType.Tornerel)
            {
                return ValidateTornerel(online, barcode);
            }
            else
            {
                return Validate(online, barcode, bcType);
            }
        }
        /// <summary>
        /// Controls logic of barcode validation, both online and offline.
        /// </summary>
        /// <param name="online">Boolean indicating whether or not we're currently connected to the server.</param>
        /// <param name="barcode">The potentially sanitized barcode to validate.</param>
        /// <param name="barcodeType">The type of the barcode.</param>
        /// <returns>SSR.ValidateResult object with Successful (bool), Message (string), IsError (bool), ScanType (int) properties</returns>
        private SSR.ValidateResult Validate(bool online, string barcode, BarcodeType barcodeType)
        {
            int barcodeTypeId = (int)barcodeType;
            int scannerMode = ScannerManager.Mode;

            int resultScannerMode;

            Data.Scan scan = null;
            // This stays 0 until the offline prior-scan lookup completes, so errors raised before
            // that report ScanType 0.
            resultScannerMode = (int)ScanType.Unknown;

            // isError is set only by the catches. Ordinary rejections such as ReEntryNotPermitted
            // leave it false, so ProcessBarcode shows them as Invalid rather than Error.
            bool isError = false;

            try
            {
                // A blank barcode is rejected without calling the service or writing to the local
                // store, and without IsError.
                if (barcode.Length == 0)
                {
                    scan = new Data.Scan()
                    {
                        Successful = false,
                        Message = ResourceManager.Validation.GetString("BarcodeFormatInvalid") + Environment.NewLine +
                                ResourceManager.Validation.GetString("Blank Barcode")
                    };
                }
                else
                {                        
                    //Try / catch continually nested from this point to preserve master try/catch and capture errors
                    //inside nested try blocks - we need to have a scan object filled to log
                        
                    if (online)
                    {                        
                        // Online results come straight from the service. Nothing is written to the
                        // local scan store, and the offline rules and AllowOfflineScans do not
                        // apply.
                        SSR.ValidateResult serviceResult = ServiceManager.Validate(ScannerManager.ScannerUid, barcode);
                        // A null service result becomes ConnectionLost with IsError set and
                        // ScanType 0. This message skips the Tornerel prefixing done by
                        // GetProprietaryMessage.
                        if(serviceResult!=null)
                            return serviceResult;
                        // If the service is down or connection issues, we elevate to here...
                        SSR.ValidateResult unknownResult = new SSR.ValidateResult()
                        {
                            Message = ResourceManager.Validation.GetString("ConnectionLost"),
                            Successful = false,
                            ScanType = (int)ScanType.Unknown,
                            IsError = true
                        };
                        return unknownResult;
                    }
                    else
                    {
                        try
                        {
                            //barcode dependent parse, mode setup, and multi-day/unlimited-scan logic
                            Data.Scan successfulPriorScan = Data.Scan.GetByBarcodeSuccessful(barcode, true);

                            // Only Entry mode is promoted to Reentry. Unknown mode with a prior
                            // scan keeps Unknown as its result mode, even though the rules below
                            // treat Unknown like Entry.
                            if (scannerMode == (int)ScanType.Entry && successfulPriorScan != null)
                            {
                                resultScannerMode = (int)ScanType.Reentry;
                            }
                            else
                            {
                                resultScannerMode = scannerMode;
                            }

                            // When offline scans are not allowed, every offline scan is still
                            // recorded, as a failure.
                            if (ScannerManager.AllowOfflineScans)//allow offline scan
                            {
                                int performanceId = 0;
                                // Legacy barcodes skip the performance lookup, the scan window and
                                // the multi-day rules. Only AllowLegacyScans and AllowReentry
                                // decide them.
                                if (barcodeTypeId == (int)BarcodeType.LegacyAccessControl)
                                {
                                    if (ScannerManager.AllowLegacyScans)
                                    {
                                        if (scannerMode == (int)ScanType.Entry
                                            || scannerMode == (int)ScanType.Unknown)
                                        {
                                            if (successfulPriorScan != null)
                                            {
                                                if (ScannerManager.AllowReentry)//allow reentry
                                                {
                                                    scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineLegacyScan"), barcodeTypeId, resultScannerMode);
                                                }
                                                else
                                                {
                                                    scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("ReEntryNotPermitted"), barcodeTypeId, resultScannerMode);
                                                }
                                            }
                                            else//barcode has not been successfully scanned yet
                                            {
                                                scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineLegacyScan"), barcodeTypeId, resultScannerMode);
                                            }
                                        }
                                        else//coming from directional gate
                                        {
                                            scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineLegacyScan"), barcodeTypeId, resultScannerMode);
                                        }
                                    }
                                    else
                                    {
                                        scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("OfflineLegacyScanNotAllowed"), barcodeTypeId, resultScannerMode);
                                    }
                                }
                                else
                                {
                                    // A FormatException raised while parsing the barcode lands in
                                    // the FormatException catch below and is reported as
                                    // BarcodeFormatInvalidOffline.
                                    performanceId = LorleTec.Obnevio.AccessControl.Scanner.Barcode.getPerformanceByBarcode(barcode);
                                    Data.Performance performance = Data.Performance.GetByPerformanceId(performanceId);
                                    if (performance != null)
                                    {
                                        //Convert reentry to valid if unlimited scans
                                        if (performance.AllowUnlimitedScans && resultScannerMode == (int)ScanType.Reentry)
                                        {
                                            // Unlimited-scan performances never report Reentry, so
                                            // ProcessBarcode shows a repeat as Valid. The
                                            // conversion happens before the window check, so
                                            // out-of-window rejections also carry Entry.
                                            resultScannerMode = (int)ScanType.Entry;
                                        }

                                        // AllScannersScanAll lets this scanner accept any stored
                                        // performance, regardless of which performances it is
                                        // assigned to.
                                        if (ScannerManager.AllScannersScanAll
                                            || Data.Scanner.IsScanningForThisPerformance(performance.PerformanceId))
                                        {
                                            // Both ends of the window are inclusive and use local
                                            // time, while the multi-day check below uses UTC.
                                            if (performance.ScanStart <= DateTime.Now
                                                && performance.ScanEnd >= DateTime.Now)
                                            {
                                                if (scannerMode == (int)ScanType.Entry
                                                    || scannerMode == (int)ScanType.Unknown)
                                                {
                                                    // For a repeat scan the order of precedence is:
                                                    // unlimited scans first, then multi-day, then
                                                    // AllowReentry.
                                                    if (successfulPriorScan != null) // check re-entry
                                                    {
                                                        if (performance.AllowUnlimitedScans)//allow unlimited scans
                                                        {
                                                            scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineScan"), barcodeTypeId, resultScannerMode);
                                                        }
                                                        else if (performance.AllowMultiDayScans) //not unlimited scans
                                                        {
                                                            /* ==============================  OFFLINE MULTI-DAY =================================*/
                                                            DateTime utcTime = DateTime.UtcNow;
                                                            DateTime utcTimeSpecificDate = utcTime.Date;

                                                            //same day (or earlier) as the last successful scan: apply re-entry rules,
                                                            //otherwise it is a new day and the scan is accepted
                                                            if (utcTimeSpecificDate.CompareTo(successfulPriorScan.UtcTime.Date) <= 0)
                                                            {
                                                                if (ScannerManager.AllowReentry)//allow reentry
                                                                {
                                                                    scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineScan"), barcodeTypeId, resultScannerMode);

                                                                }
                                                                else if (isLastScanEntry(barcode))
                                                                {
                                                                    scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("TicketAlreadyScanned"), barcodeTypeId, resultScannerMode);
                                                                }
                                                                else
                                                                {
                                                                    scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineScan"), barcodeTypeId, resultScannerMode);
                                                                }
                                                            }
                                                            else //OFFLINE MULTI DAY - update
                                                            {
                                                                scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineScan"), barcodeTypeId, resultScannerMode);
                                                            }
                                                            /* ==============================  END OFFLINE MULTI-DAY =================================*/

                                                        }
                                                        else if (ScannerManager.AllowReentry)//not multi-day, allow reentry
                                                        {
                                                            scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineScan"), barcodeTypeId, resultScannerMode);
                                                        }
                                                        else//not multiday or unlimited and no re-entry
                                                        {
                                                            scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("ReEntryNotPermitted"), barcodeTypeId, resultScannerMode);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineScan"), barcodeTypeId, resultScannerMode);
                                                    }
                                                }
                                                else//not entry
                                                {
                                                    // Modes other than Entry and Unknown accept any
                                                    // ticket inside the window without re-entry checks.
                                                    scan = InsertScan(barcode, true, ResourceManager.Validation.GetString("OfflineScan"), barcodeTypeId, resultScannerMode);
                                                }
                                            }
                                            else//not correct perf date
                                            {
                                                scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("InvalidDateTimeValidity"), barcodeTypeId, resultScannerMode);
                                            }
                                        }
                                        else
                                        {
                                            scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("InvalidPerformance"), barcodeTypeId, resultScannerMode);
                                        }
                                    }
                                    else
                                    {
                                        scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("InvalidPerformance"), barcodeTypeId, resultScannerMode);
                                    }
                                }                                
                            }
                            else//!ScannerManager.AllowOfflineScans)
                            {
                                scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("OfflineScanNotAllowed"), barcodeTypeId, resultScannerMode);
                            }
                        }
                        catch (FormatException fex)
                        {
                            Error.HandleError(this.Name + " Validate", fex);
                            isError = true;
                            scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("BarcodeFormatInvalidOffline"), barcodeTypeId, resultScannerMode);
                        }
                        catch (Exception ex)
                        {
                            Error.HandleError(this.Name + " Validate", ex);
                            isError = true;
                            // If InsertScan itself threw, scan is still null and the insert is
                            // retried here. A failure inside this catch goes to the outer catches,
                            // which retry once more. A third failure leaves Validate and reaches
                            // ProcessBarcode's catch.
                            if (scan == null)//not already handled at lower level
                            {
                                scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("ErrorOccurredOffline"), barcodeTypeId, resultScannerMode);
                            }
                        }
                    }//End online, else offline
                }//End check blank barcode
            }
            catch (FormatException fex)
            {
                Error.HandleError(this.Name + " Validate", fex);

                isError = true;
                if (scan == null)//not already handled at lower level
                {
                    scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("BarcodeFormatInvalid"), barcodeTypeId, resultScannerMode);
                }
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " Validate", ex);

                isError = true;
                if (scan == null)//not already handled at lower level
                {
                    scan = InsertScan(barcode, false, ResourceManager.Validation.GetString("ErrorOccurred"), barcodeTypeId, resultScannerMode);
                }
            }

            // ScanType carries the result mode, so offline re-entries come back as Reentry and
            // ProcessBarcode shows them that way.
            SSR.ValidateResult result = new SSR.ValidateResult() { Successful = scan.Successful, Message = scan.Message, IsError = isError, ScanType = resultScannerMode };

            return result;
        }

        /// <summary>
        /// Inserts scan, as the name says - mainly used in validation
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="successful"></param>
        /// <param name="message"></param>
        /// <param name="barcodeType"></param>
        /// <param name="scanType"></param>
        /// <returns></returns>
        private Data.Scan InsertScan(string barcode, bool successful, string message, int barcodeType, int scanType)
        {
            // ScannerMode stores the raw current mode and ScanType stores the possibly converted
            // result mode. isLastScanEntry relies on ScannerMode.
            Data.Scan newScan = new Data.Scan()
            {
                Barcode = barcode,
                Successful = successful,
                Message = message,
                UtcTime = DateTime.UtcNow,
                BarcodeTypeId = barcodeType,
                ScannerMode = ScannerManager.Mode,
                ScanType = scanType
            };
            // The object Data.Scan.Insert returns is what Validate reads Successful and Message
            // from.
            return Data.Scan.Insert(newScan);
        }

        /// <summary>
        /// Last scan was an entry, as opposed to a re-entry
        /// </summary>
        /// <param name="barcode">Barcode of this ticket</param>
        /// <returns>Boolean indicating whether or not the last scanning of this ticket was an entry</returns>
        private bool isLastScanEntry(string barcode)
        {
            // This reads ScannerMode, the mode the scanner was in when the scan was stored, not
            // the resulting ScanType. A scan recorded as Reentry while in Entry mode therefore
            // still counts as an entry.
            Data.Scan lastSuccessfulScan = Data.Scan.GetByBarcodeSuccessful(barcode, true);
            if (lastSuccessfulScan != null)
            {
                if (lastSuccessfulScan.ScannerMode == (int)ScanType.Entry)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// IsError and ScanType are never set here, so a Tornerel failure shows as Invalid rather
        /// than Error, and never as Reentry. On an exception, the user sees the exception's own
        /// message.
        /// </summary>
        private SSR.ValidateResult ValidateTornerel(bool online, string barcode)
        {
            SSR.ValidateResult result = new SSR.ValidateResult();
            Tornerel.TornerelValidateResult tornerelResult;

            try
            {
                tornerelResult = Tornerel.ValidateBarcode(online, barcode);

                result.Successful = tornerelResult.isValidScan;
                result.Message = tornerelResult.Message;

                return result;
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " ValidateTornerel", ex);
                result.Message = ex.Message;
                result.Successful = false;
            }

            return result;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Loads global variables, performs setup of barcode reader, audio, and enables status clear notification
        /// </summary>

        private void Initialize()
        {
            LoadResources();

            ConfigureBarcodeReader();
            ConfigureAudio();
            // The status clear timer is created here, and ClearStatus and ProcessBarcode need it.
            EnableStatusClearNotification();

            Interop.SetAutoSuggest(this.Barcode, false);
        }

        /// <summary>
        /// Set display attributes based on current state
        /// </summary>
        public void UpdateScannerDisplay()
        {
            // Both branches must stay identical; the second one runs when already on the UI
            // thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    this.ConnStatusImage.Image = Program.signalQualityImage;

                    if (ScannerManager.Online == true)
                        this.ConnStatusText.Text = ResourceManager.Text.GetString("Connected");
                    else
                        this.ConnStatusText.Text = ResourceManager.Text.GetString("Disconnected");
                }));
            }
            else
            {
                this.ConnStatusImage.Image = Program.signalQualityImage;

                if (ScannerManager.Online == true)
                    this.ConnStatusText.Text = ResourceManager.Text.GetString("Connected");
                else
                    this.ConnStatusText.Text = ResourceManager.Text.GetString("Disconnected");
            }

            Application.DoEvents();
        }

        /// <summary>
        /// Scrubs the prospective barcode with the scrub pattern, falling back to the original text if nothing remains
        /// </summary>
        /// <param name="barcode">string containing prospective barcode</param>
        /// <returns>The sanitized version of the barcode</returns>
        private string BarcodeScrub(string barcode)
        {
            string barcodeScrub = null;
            try
            {
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"[^a-zA-Z\d]+");
                barcodeScrub = r.Replace(barcode, "");
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " BarcodeScrub", ex);
            }
            finally
            {
                // If the pattern removes everything or throws, the raw text is kept, so a
                // non-empty input never comes back empty.
                if (string.IsNullOrEmpty(barcodeScrub))
                {
                    barcodeScrub = barcode;
                }
            }
            return barcodeScrub;
        }
        #endregion
        #region Event Handling

        /// <summary>
        /// Handles status clear timer, clearing status after elapse
        /// Remember status clear timer has a special interval for failures
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void statusClear_Tick(object sender, EventArgs e)
        {
            ClearStatus();
        }

        /// <summary>
        /// Handles reading of barcodes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BarcodeReader_ReadNotify(object sender, System.EventArgs e)
        {
            try
            {
                Symbol.Generic.ReaderData readerData = barcodeReader.GetNextReaderData();

                if (readerData != null && readerData.Result == Symbol.Results.SUCCESS)
                {
                    // The reader's text goes into the text box, and ProcessBarcode reads it from
                    // there, the same path as typed entry.
                    this.Barcode.Text = BarcodeScrub(readerData.Text);

                    ProcessBarcode();

                    // Re-arms the reader after the result is shown. The handler is already
                    // attached, hence false.
                    StartRead(false);
                }
            }
            catch (Exception ex)
            {
                Error.HandleError(this.Name + " BarcodeReader_ReadNotify", ex);
            }
        }

        /// <summary>
        /// Cleans up references to barcode and audio objects w/ dispose
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Scan_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Release all references to the barcode scanner hardware...
                if (barcodeReader != null)
                {
                    // The handler is detached first so no ReadNotify reaches this form while the
                    // reader is torn down. The fields are nulled so StartRead and StopRead skip
                    // them afterwards.
                    this.barcodeReader.ReadNotify -= this.barcodeReadNotifyHandler;
                    this.barcodeReader.Actions.Disable();
                    this.barcodeReader.Dispose();
                    this.barcodeReader = null;
                }
                if (this.barcodeData != null)
                {
                    this.barcodeData.Dispose();
                    this.barcodeData = null;
                }
                if (this.audioController != null)
                {
                    this.audioController.Dispose();
                    this.audioController = null;
                }
                // Cease all clock activities...
                this.ClockTimer.Enabled = false;
            }
            catch (ObjectDisposedException ex)
            {
                // Only ObjectDisposedException is caught here; other failures propagate out of
                // Closing.
                Error.HandleError(this.Name + " Scan_Closing", ex);
            }
        }

        /// <summary>
        /// Sets the clock text amongst thread safe calls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClockTimer_Tick(object sender, EventArgs e)
        {
            //Crash log shows this could be cross threaded -- need invoke
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(()=>
                    {
                        // ToLongTimeString gives local time, with a leading space for spacing in
                        // the label.
                        this.Clock.Text = " " + System.DateTime.Now.ToLongTimeString();
                    }));
            }
            else
            {
                this.Clock.Text = " " + System.DateTime.Now.ToLongTimeString();
            }
        }

        /// <summary>
        /// Sets mode image when form receives focus, focusses barcode field
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Scan_GotFocus(object sender, System.EventArgs e)
        {
            try
            {
                int scannerMode = ScannerManager.Mode;
                if (scannerMode == (int)ScanType.Unknown)//unknown 0 is shown as entry 1
                {
                    scannerMode = (int)ScanType.Entry;
                }              
                // Image resource names are "ScannerMode_" plus the numeric mode, for example
                // "ScannerMode_1" for Entry.
                this.ScanningModeImage.Image = ((Image)ResourceManager.Images.GetObject("ScannerMode_" + scannerMode.ToString()));
                
                Barcode.Focus();
            }
            catch (ObjectDisposedException ex)
            {
                Error.HandleError(this.Name + " GotFocus", ex);
            }
        }

        /// <summary>
        /// Resets status, clears barcode and sets focus back to config screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Quit_Click(object sender, System.EventArgs e)
        {
            Barcode.Text = string.Empty;
            this.ClearStatus();
            Program.configurationForm.Show();
            Program.configurationForm.ShowLogin(true); //back and force tap will contain login prompt
            Program.configurationForm.BringToFront();
        }

        /// <summary>
        /// Handles what happens after a key is pressed within the barcode box - only - e.g. if not at barcode
        /// box quit click or concurrent tap focuses to alternate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Barcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits typed text. Reader scans arrive through BarcodeReader_ReadNotify
            // instead.
            if (e.KeyChar == (char)Keys.Enter)
            {
                ProcessBarcode();
            }
        }

        private void ZoomMessage_Click(object sender, EventArgs e)
        {
            // Stopping the clear timer keeps the message in place while the zoom form is open. The
            // timer stays stopped even when there is no message.
            statusClear.Enabled = false;
            if (StatusMessage.Text != "")
            {
                Program.messageZoomForm.Show();
                Program.messageZoomForm.BringToFront();
            }
        }

        /// <summary>
        /// Returns the message currently on screen, which is empty once the status has been
        /// cleared.
        /// </summary>
        public string GetMessage()
        {
            return StatusMessage.Text;
        }

        /// <summary>
        /// Performs tasks necessary to clear everything out and exits back to config screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Back_Click(object sender, EventArgs e)
        {
            Barcode.Text = string.Empty;
            Barcode.Focus();
            ClearStatus();
            // The read handler is detached here, so whatever returns to this screen must call
            // StartRead(true).
            StopRead();

            Program.configurationForm.Show();
            Program.configurationForm.ShowLogin(true); //back and force tap will contain login prompt
            Program.configurationForm.BringToFront();
        }

        /// <summary>
        /// When tabbed into, sets focus back to barcode scanning field and changes image
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Scan_Activated(object sender, EventArgs e)
        {
            Barcode.Focus();
            this.ConnStatusImage.Image = Program.signalQualityImage;

            Application.DoEvents();
        }
        #endregion
    }
}
