/*
 * Runs the device pairing screen. The user types a password and picks the test or live service,
 * and the form hashes the password, looks up a system id, pairs the device with the service and
 * stores a local scanner record before passing control to Program.infoForm. At construction it
 * copies any stored scanner into the static ScannerManager fields; if one exists, pairMode becomes
 * Paired and the first LoadTimer tick, after Load has pinged the service, goes straight to the
 * info form or starts a sync. pairMode decides what the Pair button does: NotPaired runs the full
 * pairing, PairedNeedsSync only retries the data sync.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using LorleTec.Obnevio.AccessControl.Scanner.Data;
using System.Reflection;
using System.Security.Cryptography;
using Symbol.StandardForms;
using Microsoft.WindowsMobile;
using Microsoft.WindowsMobile.Status;


namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public class PairScanner : Form
    {
        private System.ComponentModel.IContainer components;
        private Button Pair;
        private Label ResponseMessage;
        private Button Quit;
        private RadioButton ProdConnect;
        private RadioButton DevConnect;
        private Label ConnectTo;
        private TextBox Password;
        private Label ProvidePasswordMessage;
        private Label ConnStatusText;
        private PictureBox ConnStatusImage;
        private Timer LoadTimer;
        private Label Version;
        /// <summary>
        /// Holds whichever of DevConnect or ProdConnect last became checked; Pair_Click reads its
        /// Tag to choose the service.
        /// </summary>
        internal RadioButton selectedRadioButton;
        /// <summary>
        /// Stays false until the first Pair click, so an automatic hand-off from LoadTimer_Tick
        /// shows no success box but a user-started pair or retry does.
        /// </summary>
        private bool showSuccessfulPairingMessage;

     

        /// <summary>
        /// NotPaired is the default when no scanner is stored and is also restored by GoToInfoForm;
        /// Paired is set by ConfirmScannerPairing; PairedNeedsSync means pairing worked but the
        /// data sync did not finish, and the Pair button then retries only the sync.
        /// </summary>
        private enum PairMode
        {
            NotPaired = 0,
            Paired = 1,
            PairedNeedsSync = 2
        }
        private PairMode pairMode;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not from the
            // finalizer path where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Pair = new Button();
            this.ResponseMessage = new Label();
            this.Quit = new Button();
            this.ProdConnect = new RadioButton();
            this.DevConnect = new RadioButton();
            this.ConnectTo = new Label();
            this.Password = new TextBox();
            this.ProvidePasswordMessage = new Label();
            this.ConnStatusText = new System.Windows.Forms.Label();
            this.ConnStatusImage = new System.Windows.Forms.PictureBox();
            this.LoadTimer = new System.Windows.Forms.Timer();
            this.Version = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Pair
            // 
            this.Pair.BackColor = System.Drawing.Color.Gainsboro;
            this.Pair.Location = new System.Drawing.Point(3, 175);
            this.Pair.Name = "Pair";
            this.Pair.Size = new System.Drawing.Size(115, 40);
            this.Pair.TabIndex = 1;
            this.Pair.Text = "Pair";
            this.Pair.Click += new EventHandler(Pair_Click);
            // 
            // ResponseMessage
            // 
            this.ResponseMessage.Location = new System.Drawing.Point(3, 227);
            this.ResponseMessage.Name = "ResponseMessage";
            this.ResponseMessage.Size = new System.Drawing.Size(234, 93);
            // 
            // Quit
            // 
            this.Quit.BackColor = System.Drawing.Color.Gainsboro;
            this.Quit.Location = new System.Drawing.Point(122, 175);
            this.Quit.Name = "Quit";
            this.Quit.Size = new System.Drawing.Size(115, 40);
            this.Quit.TabIndex = 2;
            this.Quit.Text = "Quit";
            this.Quit.Click += new EventHandler(Quit_Click);
            // 
            // ProdConnect
            // 
            this.ProdConnect.Location = new System.Drawing.Point(154, 149);
            this.ProdConnect.Name = "ProdConnect";
            this.ProdConnect.Size = new System.Drawing.Size(73, 20);
            this.ProdConnect.TabIndex = 20;
            this.ProdConnect.Tag = "prod";
            this.ProdConnect.Text = "Live Site";
            // 
            // DevConnect
            // 
            this.DevConnect.Location = new System.Drawing.Point(71, 149);
            this.DevConnect.Name = "DevConnect";
            this.DevConnect.Size = new System.Drawing.Size(77, 20);
            this.DevConnect.TabIndex = 19;
            this.DevConnect.Tag = "dev";
            this.DevConnect.Text = "Test Site";
            // 
            // ConnectTo
            // 
            this.ConnectTo.Location = new System.Drawing.Point(2, 151);
            this.ConnectTo.Name = "ConnectTo";
            this.ConnectTo.Size = new System.Drawing.Size(79, 20);
            this.ConnectTo.Text = "Connect To";
            // 
            // Password
            // 
            this.Password.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.Password.Location = new System.Drawing.Point(3, 114);
            this.Password.Name = "Password";
            this.Password.Size = new System.Drawing.Size(234, 29);
            this.Password.TabIndex = 0;
            // 
            // ProvidePasswordMessage
            // 
            this.ProvidePasswordMessage.Location = new System.Drawing.Point(3, 70);
            this.ProvidePasswordMessage.Name = "ProvidePasswordMessage";
            this.ProvidePasswordMessage.Size = new System.Drawing.Size(234, 41);
            this.ProvidePasswordMessage.Text = "To continue, please provide your supplied password to pair your device.";
            this.ProvidePasswordMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ConnStatusText
            // 
            this.ConnStatusText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.ConnStatusText.Location = new System.Drawing.Point(34, 14);
            this.ConnStatusText.Name = "ConnStatusText";
            this.ConnStatusText.Size = new System.Drawing.Size(52, 15);
            this.ConnStatusText.Text = "OFFLINE";
            // 
            // ConnStatusImage
            // 
            this.ConnStatusImage.Location = new System.Drawing.Point(3, 8);
            this.ConnStatusImage.Name = "ConnStatusImage";
            this.ConnStatusImage.Size = new System.Drawing.Size(25, 26);
            this.ConnStatusImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // LoadTimer
            // 
            this.LoadTimer.Interval = 1;
            this.LoadTimer.Tick += new System.EventHandler(this.LoadTimer_Tick);
            // 
            // Version
            // 
            this.Version.BackColor = System.Drawing.Color.White;
            this.Version.Location = new System.Drawing.Point(161, 12);
            this.Version.Name = "Version";
            this.Version.Size = new System.Drawing.Size(66, 18);
            this.Version.Text = "v6.0.0.9";
            this.Version.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PairScanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.Version);
            this.Controls.Add(this.ConnStatusText);
            this.Controls.Add(this.ConnStatusImage);
            this.Controls.Add(this.ProdConnect);
            this.Controls.Add(this.DevConnect);
            this.Controls.Add(this.Quit);
            this.Controls.Add(this.ResponseMessage);
            this.Controls.Add(this.ProvidePasswordMessage);
            this.Controls.Add(this.Pair);
            this.Controls.Add(this.Password);
            this.Controls.Add(this.ConnectTo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "PairScanner";
            this.Text = "PairScanner";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PairScanner_Load);
            this.GotFocus += new System.EventHandler(this.PairScanner_GotFocus);
            this.ResumeLayout(false);

        }

        public PairScanner()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it uses the controls created there.
            Initialize();
        }


        /// <summary>
        /// Form-local delegate type so the update lambda in UpdateScannerDisplay can be passed to
        /// Control.Invoke.
        /// </summary>
        delegate void MethodInvoker();

        public void LoadResources()
        {
            // Replaces the designer texts with localized strings; labels not set here keep their
            // designer text.
            ProvidePasswordMessage.Text = ResourceManager.Text.GetString("ProvidePasswordMessage");

            Pair.Text = ResourceManager.Buttons.GetString("Pair");
            Quit.Text = ResourceManager.Buttons.GetString("Quit");
        }

        private void LoadLogo()
        {
            try
            {
                // Builds the path from the executing assembly's CodeBase turned into a local path,
                // so Logo.jpg must sit beside the program; if it is missing, ScannerManager.Logo
                // is left as it was.
                string file = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + "\\Logo.jpg";
                if (File.Exists(file))
                {
                    ScannerManager.Logo = new Bitmap(file);
                }
            }
            catch (Exception e)
            {
                // Errors are reported through Error.HandleError and not rethrown, so a bad image
                // never stops pairing.
                Error.HandleError(Name + " LoadLogo", e);
            }
        }

        public void UpdateScannerDisplay()
        {
            // The assembly version replaces the designer's placeholder text in the Version label.
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // May be called from a non-UI thread; Invoke runs the same updates on the UI thread
            // and blocks the caller until they finish.
            if (InvokeRequired)
            {
                MethodInvoker updateScannerDisplay = () =>
                {
                    Version.Text = version;
                    ConnStatusImage.Image = Program.signalQualityImage;
                    if (ScannerManager.Online)
                    {
                        ConnStatusText.Text = ResourceManager.Text.GetString("Connected");
                    }
                    else
                    {
                        Version.Text = version;
                        ConnStatusText.Text = ResourceManager.Text.GetString("Disconnected");
                    }
                };
                Invoke(updateScannerDisplay);
            }
            else
            {
                Version.Text = version;
                ConnStatusImage.Image = Program.signalQualityImage;
                if (ScannerManager.Online)
                {
                    ConnStatusText.Text = ResourceManager.Text.GetString("Connected");
                }
                else
                {
                    ConnStatusText.Text = ResourceManager.Text.GetString("Disconnected");
                }
            }
        }

        public void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton checkButton = sender as RadioButton;
            // CheckedChanged fires for the button losing its check as well as the one gaining it,
            // so only the newly checked one is recorded.
            if (checkButton != null && checkButton.Checked)
            {
                selectedRadioButton = checkButton;
            }
        }

        public void InitializeRadioButtons()
        {
            // Handlers are attached before SetRadioButtons so that setting Checked there raises
            // the event and fills selectedRadioButton.
            DevConnect.CheckedChanged += radioButton_CheckedChanged;
            ProdConnect.CheckedChanged += radioButton_CheckedChanged;
            SetRadioButtons();
        }

        public void SetRadioButtons()
        {
            try
            {
                DevConnect.Checked = ServiceSettings.Get().connectToDev;
                // ProdConnect is the inverse of the stored flag, so exactly one button ends up
                // checked.
                ProdConnect.Checked = (ServiceSettings.Get().connectToDev == false);
            }
            catch (ObjectDisposedException e)
            {
                Error.HandleError(Name + " SetRadioButtons", e);
            }
        }

        public void ConfirmScannerPairing()
        {

            // Only the first stored scanner is used; with none, pairMode stays NotPaired and
            // ScannerManager is untouched.
            Data.Scanner scanner = Scanners.Get().FirstOrDefault();
            if (scanner != null)
            {
                pairMode = PairMode.Paired;

                ScannerManager.ScannerId = scanner.ScannerId;
                ScannerManager.ScannerUid = scanner.ScannerUid;
                ScannerManager.Name = scanner.Name ?? string.Empty;
                ScannerManager.Description = scanner.Description ?? string.Empty;
                ScannerManager.TicketSystemName = scanner.TicketSystemName ?? string.Empty;
                // Online is set true here without a check; PairScanner_Load later overwrites it
                // with the result of a ping.
                ScannerManager.Online = true;
                ScannerManager.SwacScanBufferStartMinutes = scanner.SwacScanBufferStartMinutes;
                ScannerManager.SwacScanBufferEndMinutes = scanner.SwacScanBufferEndMinutes;
                ScannerManager.AllowLegacyScans = scanner.AllowLegacyScans;
                ScannerManager.AllowOfflineScans = scanner.AllowOfflineScans;
                ScannerManager.AllowReentry = scanner.AllowReentry;
                ScannerManager.AllScannersScanAll = scanner.AllScannersScanAll;
                ScannerManager.ScannerConfigPassword = scanner.ScannerConfigPassword;
                LoadLogo();
            }
        }

        public void Initialize()
        {
            // LockScreen is called with true here and with false in Quit_Click before exit.
            Interop.LockScreen(true);
            Interop.SetDevicePower(DevicePowerState.D0);
            Interop.SetAutoSuggest(Password, false);

            InitializeRadioButtons();
            LoadResources();

            // always setting the display to Pairing screen, 
            // just in case something goes wrong in the middle
            ScannerManager.Mode = (int)ScanType.Entry;

            // The wait cursor stays until LoadTimer_Tick resets it in the not-paired case or a
            // later step sets it back.
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();

            // Called last so pairMode is settled before the first LoadTimer tick reads it.
            ConfirmScannerPairing();
        }

        private void TrySync()
        {
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();

            // Success is judged afterwards from Program.isInitialSyncSuccessful, not from a return
            // value.
            Program.infoForm.SyncData(true);

            if (Program.isInitialSyncSuccessful)
            {
                GoToInfoForm();
            }
            else
            {
                Cursor.Current = Cursors.Default;

                // All the data was not synced during the initial sync, overview the PairScanner screen
                pairMode = PairMode.PairedNeedsSync;
                // On failure the screen turns into a retry screen: the password input is hidden
                // and Pair is relabelled to fetch data again.
                Pair.Focus();
                Pair.Text = ResourceManager.Buttons.GetString("RetrieveData");
                Password.Visible = false;
                ProvidePasswordMessage.Visible = false;
                ResponseMessage.Text = ResourceManager.Text.GetString("PairingProcessUnsuccessful");
            }
        }

        private void GoToInfoForm()
        {
            if (showSuccessfulPairingMessage)
            {
                MessageBox.Show(ResourceManager.Text.GetString("PairingSuccessful"), ResourceManager.Text.GetString("PairingSuccessfulTitle"));
            }

            // reset the screen in case the user comes back to the PairScanner that PairScanner looks new (wait state has ended)
            pairMode = PairMode.NotPaired;
            Password.Text = string.Empty;
            Password.Visible = true;
            Password.Focus();
            ProvidePasswordMessage.Visible = true;
            Pair.Text = ResourceManager.Buttons.GetString("Pair");

            Program.infoForm.UpdateScannerDisplay();
            Program.infoForm.ConfigureButtons(Program.InfoSource.Pair);

            // This form is sent back and the info form's sync threads are started before it is
            // shown on top.
            SendToBack();
            Program.infoForm.StartSyncThreads();
            Program.infoForm.Show();
            Program.infoForm.BringToFront();
            Application.DoEvents();
        }

        private void Pair_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Application.DoEvents();
            // Set before any branch, so a later successful TrySync from either case shows the
            // success message.
            showSuccessfulPairingMessage = true;

            switch (pairMode)
            {
                case PairMode.NotPaired:

                    ResponseMessage.Text = "Pairing device.  Please wait...";
                    Application.DoEvents();

                    // pairing is a stopping point for FILL mode, so the screen will display Pairing
                    ScannerManager.Mode = (int)ScanType.Entry;

                    // setting the connection url to Dev/Prod
                    Data.ServiceSettings serviceSettings = ServiceSettings.Get();
                    // Any Tag other than "dev" selects the live service; the choice is saved
                    // before SetURL so pairing calls go to the chosen service.
                    serviceSettings.connectToDev = (string)selectedRadioButton.Tag == "dev";
                    ServiceSettings.Update(serviceSettings);
                    ServiceManager.SetURL();

                    Guid deviceUID = Guid.Empty;
                    Guid systemUID = Guid.Empty;

                    SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                    // The password is trimmed and ASCII-encoded, so any non-ASCII character
                    // becomes '?' before hashing; the same 20-byte SHA-1 hash goes to both the
                    // system lookup and Pair.
                    byte[] passwordBytes = Encoding.ASCII.GetBytes(Password.Text.Trim());
                    byte[] hashResult = sha1.ComputeHash(passwordBytes);
                    sha1.Clear();

                    systemUID = ServiceManager.GetSystemUIDByPassword(hashResult);

                    // An empty Guid from the lookup means the password was not accepted.
                    if (systemUID != Guid.Empty)
                    {
                        ScannerManager.SystemUid = systemUID;
                        // The device id comes from ScannerManager.DeviceUID if set, else from
                        // DeviceID.GetDeviceID(), else a new random Guid when both are empty.
                        if (ScannerManager.DeviceUID == Guid.Empty)
                        {
                            deviceUID = DeviceID.GetDeviceID();
                        }
                        else
                        {
                            deviceUID = ScannerManager.DeviceUID;
                        }

                        if (deviceUID == Guid.Empty) // if previous device uids didn't work
                        {
                            deviceUID = Guid.NewGuid();
                        }

                        ScannerService.PairResult pairResult = ServiceManager.Pair(deviceUID, hashResult);

                        // A null result gets the generic failure text, while a result with
                        // Successful false shows the service's own message.
                        if (pairResult != null)
                        {
                            if (pairResult.Successful == true)
                            {
                                ScannerManager.ScannerId = pairResult.AccessControlScannerId;
                                ScannerManager.ScannerUid = deviceUID;
                                // Name, description, buffers and config password start empty or
                                // zero; the later sync is what fills in real values.
                                ScannerManager.Name = string.Empty;
                                ScannerManager.Description = string.Empty;
                                ScannerManager.Online = true;
                                ScannerManager.SwacScanBufferStartMinutes = 0;
                                ScannerManager.SwacScanBufferEndMinutes = 0;
                                ScannerManager.ScannerConfigPassword = "";

                                Data.Scanner newScanner = new Data.Scanner();
                                newScanner.ScannerId = ScannerManager.ScannerId;
                                newScanner.ScannerUid = ScannerManager.ScannerUid;
                                newScanner.ScannerConfigPassword = ScannerManager.ScannerConfigPassword;
                                newScanner.Mode = ScannerManager.Mode;
                                // The stored record is what ConfirmScannerPairing finds on the
                                // next start, which lets that start skip pairing.
                                Data.Scanner.Insert(newScanner);

                                TrySync();

                            }
                            else
                            {
                                ResponseMessage.Text = pairResult.Message;
                            }
                        }
                        else
                        {
                            ResponseMessage.Text = ResourceManager.Text.GetString("PairingProcessUnsuccessful");
                        }
                    }
                    else
                    {
                        ResponseMessage.Text = "Could not validate password.";
                    }
                    break;

                // There is no Paired case, so a click in that state only resets the cursor.
                case PairMode.PairedNeedsSync:
                    ResponseMessage.Text = "Retrieving data.  Please wait...";
                    Application.DoEvents();

                    TrySync();

                    break;
            }

            Cursor.Current = Cursors.Default;
        }

        private void Quit_Click(object sender, EventArgs e)
        {
            // The default button is No (Button2), so an accidental confirm does not quit.
            DialogResult result = MessageBox.Show(ResourceManager.Text.GetString("AreYouSureQuit"), ResourceManager.Text.GetString("Quit"),
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                                    MessageBoxDefaultButton.Button2);

            if (result == DialogResult.Yes)
            {
                Application.DoEvents();
                // The screen is unlocked before cleanup and exit, undoing the lock set in
                // Initialize.
                Interop.LockScreen(false);
                Program.CleanUp();
                Application.Exit();
            }
        }

        private void PairScanner_GotFocus(object sender, EventArgs e)
        {
            try
            {
                // The message is cleared each time the form regains focus, for example when
                // returning from the info form; the checks skip a disposed Password box.
                ResponseMessage.Text = "";
                if (Password != null && !Password.IsDisposed)
                {
                    Password.Focus();
                }
            }
            catch (ObjectDisposedException ex)
            {
                Error.HandleError(Name + " GotFocus", ex);
            }
        }

        private void PairScanner_Load(object sender, EventArgs e)
        {
            // The ping result sets Online before the status label is drawn.
            ScannerManager.Online = ServiceManager.Ping();
            UpdateScannerDisplay();
            Application.DoEvents();

            // The timer is enabled last, so its 1 ms tick runs after Load returns and the form is
            // on screen, and the paired-device jump happens then.
            LoadTimer.Enabled = true;
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the tick acts only once.
            LoadTimer.Enabled = false;
            if (pairMode == PairMode.Paired)
            {
                // A paired device with enough stored data goes straight to the info form;
                // otherwise it is marked PairedNeedsSync and a sync is tried.
                if (HasEnoughDataForScanning())
                {
                    GoToInfoForm();
                }
                else
                {
                    pairMode = PairMode.PairedNeedsSync;
                    TrySync();
                }
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private bool HasEnoughDataForScanning()
        {
            int keyMatrixCount = BarcodeScrambleKeyMatrices.GetCount();
            // With 99 stored key matrices this returns false and a sync is forced; with 100 or
            // more it returns true.
            if (keyMatrixCount >= 100) { return true; }

            return false;
        }
    }
}
