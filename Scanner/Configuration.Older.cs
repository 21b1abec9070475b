/*
 * Shows a full-screen configuration form for the scanner device. A password panel covers the
 * settings until the correct admin password is entered. The settings list the performances whose
 * scan window contains the current UTC time, along with the scanner logo. ShowLogin and
 * UpdateScannerDisplay may be called from other threads and marshal onto the UI thread with
 * Invoke. Quit and Unpair both ask the owning Info form to abort syncing, poll
 * ServiceManager.Syncing for up to three minutes while pumping messages, then abort the sync
 * threads. Quit then exits the application, while Unpair first deletes local data and the logo
 * file, resets ScannerManager's identity fields and closes both forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LorleTec.Obnevio.AccessControl.Scanner.Data;
using System.IO;
using System.Reflection;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    public partial class Configuration : Form
    {

        /// <summary>
        /// The owning form; Quit and Unpair call its AbortSync and AbortSyncThreads, and Unpair
        /// also closes it.
        /// </summary>
        Info parent;
        public Configuration(Info parent)
        {
            this.parent = parent;

            // InitializeComponent must run before Initialize, because LoadResources and the list
            // refresh write to controls it creates.
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Replaces the designer's default captions with localized strings from ResourceManager;
        /// the Performances label also gets a trailing colon.
        /// </summary>
        private void LoadResources()
        {
            Performances.Text = string.Format("{0}:", ResourceManager.Text.GetString("Performances"));
            Unpair.Text = ResourceManager.Buttons.GetString("Unpair");
            Back.Text = ResourceManager.Buttons.GetString("Back");
            Quit.Text = ResourceManager.Buttons.GetString("Quit");
            Continue.Text = ResourceManager.Buttons.GetString("Continue");
            EnterPassword.Text = ResourceManager.Text.GetString("ProvideAdminPasswordMessage");
        }

        /// <summary>
        /// When called off the UI thread, the same steps run through Invoke, which blocks until the
        /// UI thread has run them. BringToFront matters because the Login panel sits at the same
        /// position and size as the Config area it covers.
        /// </summary>
        public void ShowLogin(bool showlogin)
        {
            MethodInvoker m = null;
            
            if (this.InvokeRequired)
            {
                if (m == null)
                    m = new MethodInvoker(delegate()
                    {
                        Login.Visible = showlogin;
                        AdminPassword.Visible = showlogin;
                        EnterPassword.Visible = showlogin;
                        Continue.Visible = showlogin;
                        Login.BringToFront();
                        AdminPassword.BringToFront();
                        EnterPassword.BringToFront();
                        Continue.BringToFront();
                    });
                
                Invoke(m);
                return;
            }
            Login.Visible = showlogin;
            AdminPassword.Visible = showlogin;
            EnterPassword.Visible = showlogin;
            Continue.Visible = showlogin;
            Login.BringToFront();
            AdminPassword.BringToFront();
            EnterPassword.BringToFront();
            Continue.BringToFront();       
        }

        /// <summary>
        /// Rebuilds the performance list and reloads the logo from ScannerManager.Logo, marshalling
        /// to the UI thread in the same way as ShowLogin.
        /// </summary>
        public void UpdateScannerDisplay()
        {
            MethodInvoker m = null;

            if (this.InvokeRequired)
            {
                if (m == null)
                    m = new MethodInvoker(delegate()
                        {
                            RefreshScannablePerformances();
                            Logo.Image = ScannerManager.Logo;
                        });
                Invoke(m);
                return;
            }
            RefreshScannablePerformances();
            Logo.Image = ScannerManager.Logo;
        }

        /// <summary>
        /// Clears the performances listbox and refreshs it with all scannable performances
        /// </summary>
        private void RefreshScannablePerformances()
        {
            DateTime LocalScanStart;
            DateTime LocalScanEnd;

            SynchronizedPerformances.BeginUpdate();
            // Both ends of the scan window are inclusive; e.g. a window of 18:00-23:00 UTC matches
            // at 18:00 and at 23:00 but not at 23:01.
            var scannablePerformances = Data.Performances.GetScannablePerformances().Where(performance => performance.ScanStart <= DateTime.UtcNow && performance.ScanEnd >= DateTime.UtcNow);
            var synchronized = new List<SynchronizedPerformance>();
            // Each matching performance adds two rows, first its code and then its scan window in
            // local time, so three matches give six rows.
            scannablePerformances.ForEach(p =>
                {
                    DateTime utcScanStart = p.ScanStart;
                    // SpecifyKind marks the parsed value as Utc so that ToLocalTime below shifts
                    // it by the device's offset; e.g. 18:00 UTC shows as 20:00 in a UTC+2 zone.
                    LocalScanStart = DateTime.SpecifyKind(DateTime.Parse(utcScanStart.ToString()), DateTimeKind.Utc);
                    DateTime utcScanend = p.ScanEnd;
                    LocalScanEnd = DateTime.SpecifyKind(DateTime.Parse(utcScanend.ToString()), DateTimeKind.Utc);
                    
                    synchronized.Add(new SynchronizedPerformance()
                    {
                        Name = p.Code
                    });
                    
                    synchronized.Add(new SynchronizedPerformance()
                    {
                        Name = LocalScanStart.ToLocalTime().ToShortDateString() + " " + LocalScanStart.ToLocalTime().ToShortTimeString() + " - " + LocalScanEnd.ToLocalTime().ToShortDateString() + " " + LocalScanEnd.ToLocalTime().ToShortTimeString()
                    });
                });
            SynchronizedPerformances.EndUpdate();

            // Binding the new list replaces any previous rows; DisplayMember makes each row show
            // its Name, and SelectedIndex -1 leaves no row highlighted.
            SynchronizedPerformances.DataSource = synchronized;
            SynchronizedPerformances.DisplayMember = "Name";
            SynchronizedPerformances.SelectedIndex = -1;
        }

        /// <summary>
        /// Called from the constructor so the form opens with localized captions and the current
        /// performance list before any UpdateScannerDisplay call.
        /// </summary>
        private void Initialize()
        {
            //Load Custom Resources
            LoadResources();
            RefreshScannablePerformances();
        }

        /// <summary>
        /// The trimmed entry must equal ScannerManager.ScannerConfigPassword exactly (ordinal
        /// string equality). On a match the login panel is hidden. Otherwise a localized error is
        /// shown, the box is refocused and any existing text is selected so the next keystrokes
        /// replace it.
        /// </summary>
        private void Continue_Click(object sender, EventArgs e)
        {
            if (AdminPassword.Text.Trim() == ScannerManager.ScannerConfigPassword)
            {
                ShowLogin(false);
                return;
            }

            MessageBox.Show(ResourceManager.Text.GetString("InvalidPassword"));
            AdminPassword.Focus();
            if (AdminPassword.Text.Length > 0)
            {
                AdminPassword.Select(0, AdminPassword.Text.Length);
            }
        }

        /// <summary>
        /// Both Back buttons only close this form; LoginBack lets the user leave before entering a
        /// password.
        /// </summary>
        private void LoginBack_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Back_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Quit_Click(object sender, EventArgs e)
        {
            // No is the default button, and only a Yes answer continues.
            DialogResult result = MessageBox.Show(ResourceManager.Text.GetString("AreYouSureQuit"), ResourceManager.Text.GetString("Quit"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                
                Interop.LockScreen(false);
                
                // An exception from AbortSync is ignored, so the wait, thread abort and exit in
                // the finally block still run.
                try
                {
                    parent.AbortSync();
                }
                catch
                {

                }
                finally
                {
                    try
                    {
                        // abortTimeout holds whole elapsed minutes, so the loop ends once Syncing
                        // is false or three full minutes have passed; e.g. at 2 min 59 s it is
                        // still 2. DoEvents keeps the form responsive while it spins.
                        int abortTimeout = 0;
                        DateTime start = DateTime.Now;
                        //Waits for a max of 3 minutes for the service to shutdown or until the system stops syncing
                        while (ServiceManager.Syncing && abortTimeout < 3)
                        {
                            Application.DoEvents();
                            abortTimeout = (DateTime.Now - start).Minutes;

                        }
                        // The sync threads are aborted after the wait whether or not syncing
                        // finished.
                        parent.AbortSyncThreads();
                        Application.Exit();                        
                    }
                    catch (ObjectDisposedException)
                    {

                    }
                    catch
                    {
                    }
                }
            }
        }

        //Ability to unpair the device
        private void Unpair_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(ResourceManager.Text.GetString("AreYouSureUnpair"), ResourceManager.Text.GetString("Unpair"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            // Only a Yes answer unpairs; No is the default button.
            if (result == DialogResult.Yes)
            {
                // Each table is read in full and every row is deleted by its id. The first
                // exception skips all remaining deletes and the settings update. It is swallowed,
                // so the logo removal and identity reset below still run.
                try
                {
                    Application.DoEvents();
                    Cursor.Current = Cursors.WaitCursor;

                    //Remove any downloaded scan keys
                    BarcodeScrambleKeyMatrices.Get().ForEach(o => BarcodeScrambleKeyMatrice.DeleteByBarcodeScrambleKeyMatrixId(o.BarcodeScrambleKeyMatrixId));

                    //Remove any downloaded scan data
                    ScannerPerformances.Get().ForEach(o => ScannerPerformance.DeleteByPerformanceId(o.PerformanceId));
                    ScannerEvents.Get().ForEach(o => ScannerEvent.DeleteByEventId(o.EventId));
                    Gates.Get().ForEach(o => Gate.DeleteByGateId(o.GateId));
                    Events.Get().ForEach(o => Event.DeleteByEventId(o.EventId));
                    Data.Performances.Get().ForEach(o => Performance.DeleteByPerformanceId(o.PerformanceId));
                    Scans.Get().ForEach(o => Scan.DeleteByScanId(o.ScanId));
                    Scanners.Get().ForEach(o => Data.Scanner.DeleteByScannerId(o.ScannerId));
                    UnlimitedBarcodes.Get().ForEach(o => UnlimitedBarcode.DeleteByOrderLineItemId(o.OrderLineItemId));

                    // After the data is cleared, the connectToDev flag in the stored service
                    // settings is set to true and saved.
                    ServiceSettings serviceSettings = ServiceSettings.Get();
                    serviceSettings.connectToDev = true;
                    ServiceSettings.Update(serviceSettings);
                }
                catch (Exception)
                {
                    //Ignore any exceptions
                }

                try
                {
                    // The logo file is looked up in the directory part of the executing assembly's
                    // CodeBase.
                    if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\Logo.jpg"))
                    {
                        File.Delete(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\Logo.jpg");
                    }
                }
                catch (Exception)
                {
                    //Ignore any exceptions
                }

                // Clears the paired identity held in ScannerManager: zero id, empty GUIDs and
                // strings, and no logo.
                ScannerManager.ScannerId = 0;
                ScannerManager.ScannerUid = Guid.Empty;
                ScannerManager.Name = string.Empty;
                ScannerManager.Description = string.Empty;
                ScannerManager.TicketSystemName = string.Empty;
                ScannerManager.Logo = null;
                ScannerManager.DeviceUID = Guid.Empty;

                // Unlike in Quit, this AbortSync call is outside any try block, so an exception
                // from it leaves the method before the wait and the closing below.
                parent.AbortSync();
                try
                {
                    // This is the same bounded wait as in Quit. Afterwards the cursor is restored
                    // and both the parent and this form are closed, instead of exiting the
                    // application.
                    int abortTimeout = 0;
                    DateTime start = DateTime.Now;
                    //Waits for a max of 3 minutes for the service to shutdown or until the system stops syncing
                    while (ServiceManager.Syncing && abortTimeout < 3)
                    {
                        Application.DoEvents();
                        abortTimeout = (DateTime.Now - start).Minutes;

                    }
                    parent.AbortSyncThreads();
                    Cursor.Current = Cursors.Default;
                    parent.Close();
                    this.Close();
                }
                catch
                {

                }
            }

        }
        #region "Window Form Designer generated code"
        /// <summary>
        /// Disposes the designer container's components only on explicit disposal, then lets the
        /// base Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The Login panel is a child of the Config panel at the same origin and size, so while it
        /// is visible and in front it hides the settings controls. Both panels fit inside the
        /// 240x320 borderless, maximized form.
        /// </summary>
        private void InitializeComponent()
        {
            this.Config = new System.Windows.Forms.Panel();
            this.SynchronizedPerformances = new System.Windows.Forms.ListBox();
            this.Logo = new System.Windows.Forms.PictureBox();
            this.Back = new System.Windows.Forms.Button();
            this.Performances = new System.Windows.Forms.Label();
            this.Quit = new System.Windows.Forms.Button();
            this.Unpair = new System.Windows.Forms.Button();
            this.Login = new System.Windows.Forms.Panel();
            this.EnterPassword = new System.Windows.Forms.Label();
            this.Continue = new System.Windows.Forms.Button();
            this.LoginBack = new System.Windows.Forms.Button();
            this.AdminPassword = new System.Windows.Forms.TextBox();
            this.Config.SuspendLayout();
            this.Login.SuspendLayout();
            this.SuspendLayout();
            // 
            // Config
            // 
            this.Config.Controls.Add(this.SynchronizedPerformances);
            this.Config.Controls.Add(this.Logo);
            this.Config.Controls.Add(this.Back);
            this.Config.Controls.Add(this.Performances);
            this.Config.Controls.Add(this.Quit);
            this.Config.Controls.Add(this.Unpair);
            this.Config.Controls.Add(this.Login);
            this.Config.Location = new System.Drawing.Point(3, 3);
            this.Config.Name = "Config";
            this.Config.Size = new System.Drawing.Size(235, 317);
            // 
            // SynchronizedPerformances
            // 
            this.SynchronizedPerformances.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.SynchronizedPerformances.Location = new System.Drawing.Point(0, 93);
            this.SynchronizedPerformances.Name = "SynchronizedPerformances";
            this.SynchronizedPerformances.Size = new System.Drawing.Size(234, 106);
            this.SynchronizedPerformances.TabIndex = 16;
            // 
            // Logo
            // 
            this.Logo.Location = new System.Drawing.Point(-2, 1);
            this.Logo.Name = "Logo";
            this.Logo.Size = new System.Drawing.Size(234, 71);
            this.Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Back
            // 
            this.Back.BackColor = System.Drawing.Color.Gainsboro;
            this.Back.Location = new System.Drawing.Point(117, 229);
            this.Back.Name = "Back";
            this.Back.Size = new System.Drawing.Size(115, 40);
            this.Back.TabIndex = 15;
            this.Back.Text = "Back";
            this.Back.Click += new System.EventHandler(this.Back_Click);
            // 
            // Performances
            // 
            this.Performances.Location = new System.Drawing.Point(0, 75);
            this.Performances.Name = "Performances";
            this.Performances.Size = new System.Drawing.Size(234, 20);
            this.Performances.Text = "Performances:";
            // 
            // Quit
            // 
            this.Quit.BackColor = System.Drawing.Color.Gainsboro;
            this.Quit.Location = new System.Drawing.Point(0, 275);
            this.Quit.Name = "Quit";
            this.Quit.Size = new System.Drawing.Size(234, 40);
            this.Quit.TabIndex = 14;
            this.Quit.Text = "Quit";
            this.Quit.Click += new System.EventHandler(this.Quit_Click);
            // 
            // Unpair
            // 
            this.Unpair.BackColor = System.Drawing.Color.Gainsboro;
            this.Unpair.Location = new System.Drawing.Point(0, 229);
            this.Unpair.Name = "Unpair";
            this.Unpair.Size = new System.Drawing.Size(115, 40);
            this.Unpair.TabIndex = 13;
            this.Unpair.Text = "Unpair";
            this.Unpair.Click += new System.EventHandler(this.Unpair_Click);
            // 
            // Login
            // 
            this.Login.Controls.Add(this.EnterPassword);
            this.Login.Controls.Add(this.Continue);
            this.Login.Controls.Add(this.LoginBack);
            this.Login.Controls.Add(this.AdminPassword);
            this.Login.Location = new System.Drawing.Point(0, 0);
            this.Login.Name = "Login";
            this.Login.Size = new System.Drawing.Size(235, 317);
            // 
            // EnterPassword
            // 
            this.EnterPassword.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.EnterPassword.Location = new System.Drawing.Point(43, 21);
            this.EnterPassword.Name = "EnterPassword";
            this.EnterPassword.Size = new System.Drawing.Size(149, 74);
            this.EnterPassword.Text = "Enter Password";
            this.EnterPassword.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Continue
            // 
            this.Continue.BackColor = System.Drawing.Color.Gainsboro;
            this.Continue.Location = new System.Drawing.Point(0, 229);
            this.Continue.Name = "Continue";
            this.Continue.Size = new System.Drawing.Size(115, 40);
            this.Continue.TabIndex = 1;
            this.Continue.Text = "Continue";
            this.Continue.Click += new System.EventHandler(this.Continue_Click);
            // 
            // LoginBack
            // 
            this.LoginBack.BackColor = System.Drawing.Color.Gainsboro;
            this.LoginBack.Location = new System.Drawing.Point(117, 229);
            this.LoginBack.Name = "LoginBack";
            this.LoginBack.Size = new System.Drawing.Size(115, 40);
            this.LoginBack.TabIndex = 16;
            this.LoginBack.Text = "Back";
            this.LoginBack.Click += new System.EventHandler(this.LoginBack_Click);
            // 
            // AdminPassword
            // 
            this.AdminPassword.Location = new System.Drawing.Point(18, 139);
            this.AdminPassword.Name = "AdminPassword";
            this.AdminPassword.PasswordChar = '*';
            this.AdminPassword.Size = new System.Drawing.Size(198, 21);
            this.AdminPassword.TabIndex = 0;
            // 
            // Configuration
            // 
            this.AutoScroll = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.Config);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Configuration";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Config.ResumeLayout(false);
            this.Login.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel Config;
        private System.Windows.Forms.ListBox SynchronizedPerformances;
        private System.Windows.Forms.PictureBox Logo;
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Label Performances;
        private System.Windows.Forms.Button Quit;
        private System.Windows.Forms.Button Unpair;
        private System.Windows.Forms.Panel Login;
        private System.Windows.Forms.TextBox AdminPassword;
        private System.Windows.Forms.Button Continue;
        private System.Windows.Forms.Label EnterPassword;
        private System.Windows.Forms.Button LoginBack;
        #endregion


        /// <summary>
        /// Parameterless delegate used with Invoke by ShowLogin and UpdateScannerDisplay; inside
        /// this class it hides the framework type of the same name.
        /// </summary>
        private delegate void MethodInvoker();


        /// <summary>
        /// Row item bound to the performances list; Name holds either a performance code or a
        /// formatted local time range.
        /// </summary>
        public class SynchronizedPerformance
        {
            public string Name { get; set; }
        }
    }
}
