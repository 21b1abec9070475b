/*
 * Runs the home screen of a handheld ticket scanner. It shows the scanner's identity and
 * connection state, and its buttons open the scan form and the configuration form.
 * StartSyncThreads starts three background threads. The first pings the scanner service every
 * second and records whether the scanner is online. The second runs SyncData every five minutes:
 * it uploads unexported scans and applies the server's returned events, performances, gates and
 * barcode data to the local database. The third checks once for an update and can download and
 * launch an installer. The threads share the static running flags, ServiceManager.Syncing as a
 * one-sync-at-a-time guard, and ScannerManager's current settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Reflection;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using Symbol.Barcode;
using OpenNETCF.WindowsCE;
using LorleTec.Obnevio.AccessControl.Scanner.Data;
using LorleTec.Obnevio.AccessControl.Scanner.ScannerService;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Borderless, maximized 240 by 320 form. Worker threads update it through Invoke, and it
    /// pushes refreshes to the scan and scannable-performances forms held by Program.
    /// </summary>
    public class Info : Form
    {
        #region Private Attributes
        #region Controls
        /// <summary>
        /// Designer container; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ScanTickets;
        private System.Windows.Forms.Label ScannerDescription;
        private System.Windows.Forms.Label Version;
        private System.Windows.Forms.Label ScannerUid;
        private System.Windows.Forms.Label TicketSystemName;
        private System.Windows.Forms.PictureBox Logo;
        private System.Windows.Forms.Label ScannerName;
        private System.Windows.Forms.Button Configuration;
        private System.Windows.Forms.Label StatusText;
        private System.Windows.Forms.PictureBox StatusImage;
        private System.Windows.Forms.PictureBox ScannerMode;
        #endregion

        #region Threads
        /// <summary>
        /// Null until StartSyncThreads runs, so AbortSync and AbortSyncThreads must not be called
        /// before it.
        /// </summary>
        private Thread connectionStateThread;
        /// <summary>
        /// Replaced by a new Thread on each StartSyncThreads call.
        /// </summary>
        private Thread syncDataThread;
        /// <summary>
        /// Runs CheckForUpdatesDoWork once; no running flag controls it because it has no loop.
        /// </summary>
        private Thread checkForUpdatesThread;
        #endregion

        #region Threads Controls
        /// <summary>
        /// Read by ConnectionStateDoWork on each pass. Volatile so a write from another thread is
        /// seen by the looping thread. Static, so all Info instances share it.
        /// </summary>
        private static volatile bool connectionStateRunning;
        /// <summary>
        /// Loop condition for SyncDataDoWork; cleared by AbortSync.
        /// </summary>
        private static volatile bool syncDataRunning;
        #endregion

        /// <summary>
        /// Parameterless delegate used to pass UI updates to Control.Invoke.
        /// </summary>
        private delegate void MethodInvoker();
        #endregion

        #region Functions
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out the controls for a 240 by 320 screen and wires the two button clicks plus the
        /// Load and Activated events. The designer texts for the version, UID and name labels are
        /// overwritten by UpdateScannerDisplay during construction.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Info));
            this.ScanTickets = new System.Windows.Forms.Button();
            this.ScannerDescription = new System.Windows.Forms.Label();
            this.Version = new System.Windows.Forms.Label();
            this.ScannerUid = new System.Windows.Forms.Label();
            this.TicketSystemName = new System.Windows.Forms.Label();
            this.Logo = new System.Windows.Forms.PictureBox();
            this.ScannerName = new System.Windows.Forms.Label();
            this.Configuration = new System.Windows.Forms.Button();
            this.StatusText = new System.Windows.Forms.Label();
            this.StatusImage = new System.Windows.Forms.PictureBox();
            this.ScannerMode = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // ScanTickets
            // 
            this.ScanTickets.BackColor = System.Drawing.Color.Gainsboro;
            this.ScanTickets.Location = new System.Drawing.Point(3, 229);
            this.ScanTickets.Name = "ScanTickets";
            this.ScanTickets.Size = new System.Drawing.Size(234, 40);
            this.ScanTickets.TabIndex = 0;
            this.ScanTickets.Text = "Scan Tickets";
            this.ScanTickets.Click += new System.EventHandler(this.ScanTickets_Click);
            // 
            // ScannerDescription
            // 
            this.ScannerDescription.Location = new System.Drawing.Point(3, 195);
            this.ScannerDescription.Name = "ScannerDescription";
            this.ScannerDescription.Size = new System.Drawing.Size(234, 31);
            // 
            // Version
            // 
            this.Version.BackColor = System.Drawing.Color.White;
            this.Version.Location = new System.Drawing.Point(3, 140);
            this.Version.Name = "Version";
            this.Version.Size = new System.Drawing.Size(234, 18);
            this.Version.Text = "v6.0.0.9";
            // 
            // ScannerUid
            // 
            this.ScannerUid.BackColor = System.Drawing.Color.White;
            this.ScannerUid.Location = new System.Drawing.Point(3, 158);
            this.ScannerUid.Name = "ScannerUid";
            this.ScannerUid.Size = new System.Drawing.Size(234, 17);
            this.ScannerUid.Text = "1234-1234-1234-1234";
            // 
            // TicketSystemName
            // 
            this.TicketSystemName.BackColor = System.Drawing.Color.White;
            this.TicketSystemName.Location = new System.Drawing.Point(3, 92);
            this.TicketSystemName.Name = "TicketSystemName";
            this.TicketSystemName.Size = new System.Drawing.Size(234, 45);
            this.TicketSystemName.Text = "ObneVio Access Control";
            // 
            // Logo
            // 
            this.Logo.Location = new System.Drawing.Point(3, 3);
            this.Logo.Name = "Logo";
            this.Logo.Size = new System.Drawing.Size(234, 53);
            this.Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // ScannerName
            // 
            this.ScannerName.Location = new System.Drawing.Point(3, 175);
            this.ScannerName.Name = "ScannerName";
            this.ScannerName.Size = new System.Drawing.Size(234, 20);
            this.ScannerName.Text = "Unknown";
            // 
            // Configuration
            // 
            this.Configuration.BackColor = System.Drawing.Color.Gainsboro;
            this.Configuration.Location = new System.Drawing.Point(3, 275);
            this.Configuration.Name = "Configuration";
            this.Configuration.Size = new System.Drawing.Size(234, 40);
            this.Configuration.TabIndex = 6;
            this.Configuration.Text = "Configuration";
            this.Configuration.Click += new System.EventHandler(this.Configuration_Click);
            // 
            // StatusText
            // 
            this.StatusText.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.StatusText.Location = new System.Drawing.Point(36, 9);
            this.StatusText.Name = "StatusText";
            this.StatusText.Size = new System.Drawing.Size(97, 15);
            this.StatusText.Text = "Offline";
            // 
            // StatusImage
            // 
            this.StatusImage.Location = new System.Drawing.Point(5, 3);
            this.StatusImage.Name = "StatusImage";
            this.StatusImage.Size = new System.Drawing.Size(25, 26);
            this.StatusImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // ScannerMode
            // 
            this.ScannerMode.Image = ((System.Drawing.Image)(resources.GetObject("ScannerMode.Image")));
            this.ScannerMode.Location = new System.Drawing.Point(139, 2);
            this.ScannerMode.Name = "ScannerMode";
            this.ScannerMode.Size = new System.Drawing.Size(94, 26);
            this.ScannerMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Info
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.ScannerMode);
            this.Controls.Add(this.StatusText);
            this.Controls.Add(this.StatusImage);
            this.Controls.Add(this.Configuration);
            this.Controls.Add(this.ScannerName);
            this.Controls.Add(this.Logo);
            this.Controls.Add(this.ScanTickets);
            this.Controls.Add(this.ScannerDescription);
            this.Controls.Add(this.Version);
            this.Controls.Add(this.ScannerUid);
            this.Controls.Add(this.TicketSystemName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "Info";
            this.Text = "Home";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Info_Load);
            this.Activated += new System.EventHandler(this.Info_Activated);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// InitializeComponent must come first, because Initialize writes to the controls it
        /// creates.
        /// </summary>
        public Info()
        {
            InitializeComponent();
            // Initialize the scanner
            Initialize();
        }

        /// <summary>
        /// The home layout is the Pair variant of ConfigureButtons.
        /// </summary>
        private void LoadResources()
        {
            // Sets the button names
            ConfigureButtons(Program.InfoSource.Pair);
        }

        /// <summary>
        /// In Pair mode the scan button is shown and both buttons get localized texts. In
        /// Configuration mode the scan button is hidden and the second button is relabelled "Back";
        /// the hidden button's text is left as it was. Any other value changes nothing.
        /// </summary>
        public void ConfigureButtons(Program.InfoSource source)
        {
            switch (source)
            {
                case Program.InfoSource.Pair:
                    ScanTickets.Visible = true;
                    ScanTickets.Text = ResourceManager.Buttons.GetString("ScanTickets");
                    Configuration.Text = ResourceManager.Buttons.GetString("Configuration");
                    break;
                case Program.InfoSource.Configuration:
                    ScanTickets.Visible = false;
                    Configuration.Text = ResourceManager.Buttons.GetString("Back");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only clears the flags, which the loops check between sleeps, so Thread.Sleep is not
        /// interrupted. The connection loop notices within about a second; the sync loop notices
        /// only when its current five-minute sleep ends. The IsAlive checks dereference the thread
        /// fields, so StartSyncThreads must have run.
        /// </summary>
        public void AbortSync()
        {
            // Set the threads to cancel their execution when done
            connectionStateRunning = false;
            if (connectionStateThread.IsAlive) connectionStateThread.Priority = ThreadPriority.Highest;

            syncDataRunning = false;
            if (syncDataThread.IsAlive) syncDataThread.Priority = ThreadPriority.Highest;
        }

        /// <summary>
        /// Waits up to 5000 ms per thread, so up to about ten seconds in all. The Join results are
        /// ignored, so a thread still running after its timeout is left running. Any exception is
        /// logged and the method returns.
        /// </summary>
        public void AbortSyncThreads()
        {
            try
            {
                // Wait until the threads are cancelled
                connectionStateThread.Join(5000);
                syncDataThread.Join(5000);
            }
            catch (ThreadStateException tse)
            {
                Error.HandleError(Name + " AbortSyncThreads", tse);
                return;
            }
            catch (ThreadAbortException tae)
            {
                Error.HandleError(Name + " AbortSyncThreads", tae);
                return;
            }
            catch (Exception e)
            {
                Error.HandleError(Name + " AbortSyncThreads", e);
                return;
            }
        }

        /// <summary>
        /// The flags are set before the threads start, so each loop's first check passes. The
        /// connection thread gets the highest priority and the sync and update threads the lowest.
        /// All three are background threads, so they do not keep the process alive when the
        /// application exits.
        /// </summary>
        public void StartSyncThreads()
        {
            // Start the threads
            connectionStateRunning = true;
            syncDataRunning = true;

            connectionStateThread = new Thread(ConnectionStateDoWork);
            connectionStateThread.Priority = ThreadPriority.Highest;
            connectionStateThread.IsBackground = true;
            connectionStateThread.Start();

            syncDataThread = new Thread(SyncDataDoWork);
            syncDataThread.Priority = ThreadPriority.Lowest;
            syncDataThread.IsBackground = true;
            syncDataThread.Start();

            checkForUpdatesThread = new Thread(CheckForUpdatesDoWork);
            checkForUpdatesThread.Priority = ThreadPriority.Lowest;
            checkForUpdatesThread.IsBackground = true;
            checkForUpdatesThread.Start();
        }

        /// <summary>
        /// The handlers call SetOnlineStatus on whichever thread raises the event;
        /// UpdateScannerDisplay takes care of marshalling to the UI thread.
        /// </summary>
        private void EnableScannerNotifications()
        {
            DeviceManagement.NetworkConnected += DeviceManagement_OnNetConnect;
            DeviceManagement.NetworkDisconnected += DeviceManagement_OnNetDisconnect;
        }

        /// <summary>
        /// Skips the check while another ping is in progress, so overlapping pings are not started.
        /// Otherwise the ping result becomes the online state.
        /// </summary>
        private void VerifyWebsiteConnectivity()
        {
            // Check if the application is not trying to contact the scanner service
            if (!ServiceManager.Pinging)
            {
                if (ServiceManager.Ping())
                    SetOnlineStatus(true);
                else
                    SetOnlineStatus(false);
            }
        }

        /// <summary>
        /// Polls connectivity once per second while connectionStateRunning is true. Any exception
        /// is logged and ends the thread; nothing restarts the loop.
        /// </summary>
        private void ConnectionStateDoWork()
        {
            try
            {
                while (connectionStateRunning)
                {
                    VerifyWebsiteConnectivity();
                    Thread.Sleep(1000);
                }
                connectionStateThread.Abort();
            }
            catch (ThreadStateException tse)
            {
                Error.HandleError(Name + " ConnectionStateDoWork", tse);
                return; 
            }
            catch (ThreadAbortException tae)
            {
                Error.HandleError(Name + " AbortSyncThreads", tae);
                return; 
            }
            catch (ObjectDisposedException ode)
            {
                Error.HandleError(Name + " AbortSyncThreads", ode);
                return; 
            }
            catch (Exception e)
            {
                Error.HandleError(Name + " AbortSyncThreads", e);
                return; 
            }
        }

        /// <summary>
        /// Runs once per StartSyncThreads call. It asks the service whether this scanner's assembly
        /// version needs an update. If so, and the user agrees, it downloads the package, stops
        /// syncing, and launches the installer.
        /// </summary>
        private void CheckForUpdatesDoWork()
        {
            string currentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The package goes to \TEMP\<current version>.cab, named after the running assembly
            // version.
            string cabFile = Path.Combine("\\TEMP", string.Format("{0}.cab", currentVersion));

            UpdateResult updateResult = ServiceManager.CheckForUpdates(ScannerManager.ScannerUid, currentVersion);
            // A null result or RequiresUpdate being false ends the thread with nothing else done.
            if (updateResult != null)
            {
                if (updateResult.RequiresUpdate)
                {
                    try
                    {
                        // Shown from the background thread. The default button is Button2, so an
                        // accidental confirm selects No.
                        DialogResult result = MessageBox.Show(
                                    ResourceManager.Validation.GetString("UpdateNeedsToBeInstalled"),
                                    ResourceManager.Text.GetString("Update"),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Asterisk,
                                    MessageBoxDefaultButton.Button2
                                );

                        if (result == DialogResult.Yes)
                        {
                            // \TEMP is created if missing so the download has a target folder.
                            if (!Directory.Exists("\\TEMP"))
                                Directory.CreateDirectory("\\TEMP");

                            // DownloadFile reports success as a bool; on false the user only gets
                            // the "could not download" message and syncing continues.
                            if (FileManager.DownloadFile(updateResult.UpdateUrl, cabFile))
                            {
                                // The localized text takes Environment.NewLine as its {0}
                                // placeholder.
                                result = MessageBox.Show(
                                    string.Format(ResourceManager.Validation.GetString("RestartAfterUpdate"), Environment.NewLine),
                                    ResourceManager.Text.GetString("Update"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk,
                                    MessageBoxDefaultButton.Button1
                                );

                                if (result == DialogResult.OK)
                                {
                                    Application.DoEvents();

                                    #region Stop The Sync Process
                                    // AbortSync is wrapped separately so that a failure in it
                                    // still reaches the wait-and-join step in finally.
                                    try
                                    {
                                        AbortSync();
                                    }
                                    catch (Exception e)
                                    {
                                        Error.HandleError(Name + " CheckForUpdatesDoWork", e);
                                    }
                                    finally
                                    {
                                        // Busy-waits while a sync is running, for up to three
                                        // minutes. TimeSpan.Minutes is the whole-minute part, so
                                        // 2m59s gives 2 and the loop continues, while 3m00s gives
                                        // 3 and it stops.
                                        try
                                        {
                                            // Wait 3 minutes if the program is syncying
                                            int minutesElapsed = 0;
                                            DateTime waitStart = DateTime.Now;
                                            while (ServiceManager.Syncing && minutesElapsed < 3)
                                            {
                                                Application.DoEvents();
                                                minutesElapsed = (DateTime.Now - waitStart).Minutes;
                                            }

                                            // Stop The Sync Process
                                            AbortSyncThreads();
                                        }
                                        catch (Exception e)
                                        {
                                            Error.HandleError(Name + " CheckForUpdatesDoWork", e);
                                        }
                                    }
                                    #endregion

                                    Interop.LockScreen(false);

                                    // wceload is started with the quoted cab path and /silent. The
                                    // process is not waited on; this thread continues to the
                                    // cursor reset and ends.
                                    Process.Start(new ProcessStartInfo()
                                    {
                                        FileName = "\\WINDOWS\\wceload.exe",
                                        Arguments = "\"" + cabFile + "\" /silent"
                                    });

                                    Cursor.Current = Cursors.Default;
                                }
                            }
                            else
                            {
                                MessageBox.Show(ResourceManager.Text.GetString("CouldNotDownloadNewVersion"));
                            }
                        }
                    }
                    catch (ThreadStateException tse)
                    {
                        Error.HandleError(Name + " CheckForUpdatesDoWork", tse);
                        return; 
                    }
                    catch (ThreadAbortException tae)
                    {
                        Error.HandleError(Name + " CheckForUpdatesDoWork", tae);
                        return; 
                    }
                    catch (ObjectDisposedException ode)
                    {
                        Error.HandleError(Name + " CheckForUpdatesDoWork", ode);
                        return; 
                    }
                    catch (Exception e)
                    {
                        Error.HandleError(Name + " CheckForUpdatesDoWork", e);
                        return; 
                    }
                }
            }
        }

        /// <summary>
        /// Writes the bytes to Logo.jpg in the executable's folder. The folder comes from the
        /// assembly CodeBase URI converted to a local path. A null array throws inside the try and
        /// is logged.
        /// </summary>
        private void SaveLogo(byte[] data)
        {
            try
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                string path = Path.GetDirectoryName(new Uri(executingAssembly.GetName().CodeBase).LocalPath) + "\\Logo.jpg";
                using(FileStream fStream = File.OpenWrite(path))
                {
                    fStream.Write(data, 0, data.Length);
                }
            }
            catch (Exception e)
            {
                Error.HandleError(Name + " CheckForUpdatesDoWork", e);
                return; 
            }
        }

        /// <summary>
        /// Calls SyncData(false) and then sleeps 300000 ms, repeating until syncDataRunning is
        /// cleared. An exception thrown out of SyncData ends this loop for good.
        /// </summary>
        private void SyncDataDoWork()
        {
            try
            {
                while (syncDataRunning)
                {
                    SyncData(false);
                    Thread.Sleep(300000); // 1000 = 1 Second | 300000 = 5 Minutes
                }
                syncDataThread.Abort();
            }
            catch (ThreadStateException tse)
            {
                Error.HandleError(Name + " SyncDataDoWork", tse);
                return; 
            }
            catch (ThreadAbortException tae)
            {
                Error.HandleError(Name + " SyncDataDoWork", tae);
                return; 
            }
            catch (ObjectDisposedException ode)
            {
                Error.HandleError(Name + " SyncDataDoWork", ode);
                return; 
            }
            catch (Exception e)
            {
                Error.HandleError(Name + " SyncDataDoWork", e);
                return; 
            }
            finally
            {
                // Clears Syncing even when the thread ends through an exception. Otherwise a
                // thread that died mid-sync would leave the guard set, and every later SyncData
                // call would skip its work.
                try
                {
                    ServiceManager.Syncing = false;
                }
                catch (ObjectDisposedException ode)
                {
                    Error.HandleError(Name + " SyncDataDoWork", ode);
                }
            }
        }
        
        /// <summary>
        /// Runs only while online and while no other sync holds the Syncing flag. It uploads
        /// unexported Ticket, Unlimited and GenericCode scans. On a successful reply it applies the
        /// server's data in this order: scanner settings, upserts, then deletions. It then marks
        /// the scans exported and deletes the ones no longer needed. Finally it runs the optional
        /// Tornerel export. With isInitialSync it also sets Program.isInitialSyncSuccessful from
        /// local table counts.
        /// </summary>
        public void SyncData(bool isInitialSync)
        {
            Scans scans;
            SyncResult syncResult;
            Data.Scanner updatedScanner;
            Data.Scanner scanner;

            try
            {
                if (ScannerManager.Online && !ServiceManager.Syncing)
                {
                    ServiceManager.Syncing = true;
                    List<ScannerService.Scan> serviceScans = new List<ScannerService.Scan>();

                    // This list is read once; the same list is marked exported after a successful
                    // sync, so scans that arrive during the call wait for the next round.
                    scans = Scans.GetUnexportedObneVioScans();
                    int barcodeType = 0;
                    // Only Ticket, Unlimited and GenericCode scans are sent. The type is derived
                    // from the barcode text here, while the clean-up step below uses the stored
                    // BarcodeTypeId.
                    scans.ForEach((s) =>
                    {
                        barcodeType = (int)Barcode.getBarcodeTypeByBarcode(s.Barcode);

                        if (barcodeType == (int)Barcode.BarcodeType.Ticket || barcodeType == (int)Barcode.BarcodeType.Unlimited || barcodeType == (int)Barcode.BarcodeType.GenericCode)
                        {
                            serviceScans.Add(new ScannerService.Scan()
                            {
                                Barcode = s.Barcode,
                                Message = s.Message,
                                Successful = s.Successful,
                                UTCTime = s.UtcTime,
                                AccessControlScannerModeID = s.ScannerMode,
                                AccessControlScanTypeID = s.ScanType
                            });
                        }
                    });

                    syncResult = ServiceManager.Sync(
                        ScannerManager.ScannerUid,
                        new SyncScannerData
                        {
                            Scans = serviceScans.ToArray()
                        }
                    );
                    // A null result skips all local changes. The scans are then still unexported
                    // and are sent again on the next sync.
                    if (syncResult != null)
                    {
                        try
                        {
                            // When Successful is false the scans also stay unexported.
                            if (syncResult.Successful)
                            {
                                /*Fix for Library bug - Not picking up language change*/
                                // Update the local scanner time
                                DateTimeManager.SetLocalScannerDateTime(TimeZone.CurrentTimeZone.ToLocalTime(syncResult.UTCTime));

                                // Set the language
                                System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();

                                // Update the scanner information if the scanner already exists
                                if (syncResult.Scanner != null)
                                {
                                    // Settings are applied only when a scanner with the returned
                                    // id already exists in the local database; this branch never
                                    // inserts one.
                                    scanner = Data.ScannerBase.GetByScannerId(syncResult.Scanner.AccessControlScannerId);
                                    if (scanner != null)
                                    {
                                        ScannerManager.ScannerId = syncResult.Scanner.AccessControlScannerId;
                                        ScannerManager.ScannerUid = syncResult.Scanner.ScannerUid;
                                        // A null name becomes empty because UpdateScannerDisplay
                                        // calls ToString on ScannerManager.Name.
                                        ScannerManager.Name = syncResult.Scanner.Name != null ? syncResult.Scanner.Name : string.Empty;
                                        ScannerManager.Description = syncResult.Scanner.Description;
                                        ScannerManager.AllowLegacyScans = syncResult.AllowLegacyScans;
                                        ScannerManager.AllowOfflineScans = syncResult.AllowOfflineScans;
                                        ScannerManager.AllowReentry = syncResult.AllowReentry;
                                        ScannerManager.AllScannersScanAll = syncResult.AllScannersScanAll;
                                        // A null or empty ticket system name keeps the previous
                                        // value.
                                        if (syncResult.TicketSystemName != null && syncResult.TicketSystemName != string.Empty)
                                            ScannerManager.TicketSystemName = syncResult.TicketSystemName;

                                        // The buffer minutes are nullable in the reply; null keeps
                                        // the current value.
                                        if (syncResult.SwacScanBufferStartMinutes != null)
                                            ScannerManager.SwacScanBufferStartMinutes = (int)syncResult.SwacScanBufferStartMinutes;

                                        if (syncResult.SwacScanBufferEndMinutes != null)
                                            ScannerManager.SwacScanBufferEndMinutes = (int)syncResult.SwacScanBufferEndMinutes;

                                        ScannerManager.ScannerConfigPassword = syncResult.ScannerConfigPassword;

                                        // Update the database
                                        updatedScanner = new Data.Scanner();
                                        updatedScanner.ScannerId = syncResult.Scanner.AccessControlScannerId;
                                        updatedScanner.ScannerUid = syncResult.Scanner.ScannerUid;
                                        updatedScanner.Name = syncResult.Scanner.Name;
                                        updatedScanner.Description = syncResult.Scanner.Description;
                                        updatedScanner.GateId = syncResult.Scanner.GateId;
                                        updatedScanner.TicketSystemName = ScannerManager.TicketSystemName;
                                        updatedScanner.SwacScanBufferStartMinutes = ScannerManager.SwacScanBufferStartMinutes;
                                        updatedScanner.SwacScanBufferEndMinutes = ScannerManager.SwacScanBufferEndMinutes;
                                        updatedScanner.AllowLegacyScans = ScannerManager.AllowLegacyScans;
                                        updatedScanner.AllowOfflineScans = ScannerManager.AllowOfflineScans;
                                        updatedScanner.AllowReentry = ScannerManager.AllowReentry;
                                        updatedScanner.AllScannersScanAll = ScannerManager.AllScannersScanAll;
                                        updatedScanner.ScannerConfigPassword = ScannerManager.ScannerConfigPassword;
                                        updatedScanner.Mode = ScannerManager.Mode;
                                        ScannerBase.Update(updatedScanner);
                                        // Recomputes the scan window of each current performance
                                        // with the new buffers. ScanEnd is EndDate plus the end
                                        // buffer, so a 22:00 end with a 30-minute buffer gives
                                        // 22:30. ScanStart applies Negate() of the start buffer to
                                        // StartDate.
                                        Performances.GetCurrent().ForEach(performance =>
                                        {
                                            performance.ScanStart = performance.StartDate.AddMinutes(ScannerManager.SwacScanBufferStartMinutes.Negate());
                                            performance.ScanEnd = performance.EndDate.AddMinutes(ScannerManager.SwacScanBufferEndMinutes);
                                            Data.PerformanceBase.Update(performance);
                                        });
                                        UpdateScanFormDisplay();
                                    }
                                }

                                // Update/Insert The Performances
                                syncResult.Performances.ForEach(e =>
                                {
                                    // The existing row only decides between Insert and Update;
                                    // both branches write a record built entirely from the server
                                    // data.
                                    Data.Performance existingPerformance = Data.PerformanceBase.GetByPerformanceId(e.PerformanceId);

                                    // Insert/Update the Performance
                                    if (existingPerformance == null)
                                    {
                                        Data.Performance performance = new Data.Performance();
                                        performance.PerformanceId = e.PerformanceId;
                                        performance.EventId = e.EventId;
                                        performance.Name = e.Name;
                                        // Same window rule as above, using the buffers just
                                        // applied to ScannerManager.
                                        performance.ScanStart = e.StartDate.AddMinutes(ScannerManager.SwacScanBufferStartMinutes.Negate());
                                        performance.ScanEnd = e.EndDate.AddMinutes(ScannerManager.SwacScanBufferEndMinutes);
                                        performance.Code = e.Code;
                                        performance.StartDate = e.StartDate;
                                        performance.EndDate = e.EndDate;
                                        performance.AllowMultiDayScans = e.AllowMultiDayScans;
                                        performance.AllowUnlimitedScans = e.AllowUnlimitedScans;
                                        Data.PerformanceBase.Insert(performance);
                                    }
                                    else
                                    {
                                        Data.Performance performance = new Data.Performance();
                                        performance.PerformanceId = e.PerformanceId;
                                        performance.EventId = e.EventId;
                                        performance.Name = e.Name;
                                        performance.ScanStart = e.StartDate.AddMinutes(ScannerManager.SwacScanBufferStartMinutes.Negate());
                                        performance.ScanEnd = e.EndDate.AddMinutes(ScannerManager.SwacScanBufferEndMinutes);
                                        performance.Code = e.Code;
                                        performance.StartDate = e.StartDate;
                                        performance.EndDate = e.EndDate;
                                        performance.AllowMultiDayScans = e.AllowMultiDayScans;
                                        performance.AllowUnlimitedScans = e.AllowUnlimitedScans;
                                        Data.PerformanceBase.Update(performance);
                                    }
                                });
                                // Both forms are refreshed after the performances change, so their
                                // displays use the new scan windows.
                                UpdateScanFormDisplay();
                                UpdateScannablePerformancesFormDisplay();

                                // Update/Insert The Events
                                syncResult.Events.ForEach(e =>
                                {
                                    Data.Event existingEvent = Data.EventBase.GetByEventId(e.EventId);

                                    // Insert/Update the Event
                                    if (existingEvent == null)
                                    {
                                        Data.Event evnt = new Data.Event();
                                        evnt.EventId = e.EventId;
                                        evnt.Name = e.Name;
                                        Data.EventBase.Insert(evnt);
                                    }
                                    else
                                    {
                                        Data.Event evnt = new Data.Event();
                                        evnt.EventId = e.EventId;
                                        evnt.Name = e.Name;
                                        Data.EventBase.Update(evnt);
                                    }
                                });
                                // Update/Insert The Gates
                                syncResult.Gates.ForEach(e =>
                                {
                                    Data.Gate existingGate = Data.GateBase.GetByGateId(e.GateId);

                                    // Insert/Update the Gate
                                    if (existingGate == null)
                                    {
                                        Data.Gate gate = new Data.Gate();
                                        gate.GateId = e.GateId;
                                        gate.Name = e.Name;

                                        Data.GateBase.Insert(gate);
                                    }
                                    else
                                    {
                                        Data.Gate gate = new Data.Gate();
                                        gate.GateId = e.GateId;
                                        gate.Name = e.Name;

                                        Data.GateBase.Update(gate);
                                    }
                                });
                                // Insert The Scanner Events
                                syncResult.ScannerEvents.ForEach(e =>
                                {
                                    // Scanner-event links have only the two ids, so an existing
                                    // link needs no update and only missing ones are inserted.
                                    Data.ScannerEvent existingScannerEvent = Data.ScannerEventBase.GetByScannerIdEventId(
                                        e.AccessControlScannerId,
                                        e.EventId
                                    );

                                    // Insert the ScannerEvent
                                    if (existingScannerEvent == null)
                                    {
                                        Data.ScannerEvent scannerEvent = new Data.ScannerEvent();
                                        scannerEvent.ScannerId = e.AccessControlScannerId;
                                        scannerEvent.EventId = e.EventId;

                                        Data.ScannerEventBase.Insert(scannerEvent);
                                    }
                                });
                                // Insert The Scanner Performances
                                syncResult.ScannerPerformances.ForEach(e =>
                                {
                                    Data.ScannerPerformance existingScannerPerformance = Data.ScannerPerformanceBase.GetByScannerIdPerformanceId(
                                        e.AccessControlScannerId,
                                        e.PerformanceId
                                    );

                                    // Insert the ScannerPerformance
                                    if (existingScannerPerformance == null)
                                    {
                                        Data.ScannerPerformance scannerPerformance = new Data.ScannerPerformance();
                                        scannerPerformance.ScannerId = e.AccessControlScannerId;
                                        scannerPerformance.PerformanceId = e.PerformanceId;

                                        Data.ScannerPerformanceBase.Insert(scannerPerformance);
                                    }
                                });
                                // Update/Insert The BarcodeScrambleKeyMatrices
                                syncResult.BarcodeScrambleKeyMatrices.ForEach(e =>
                                {
                                    // Matrix rows are matched by BarcodeScrambleKeyMatrixId and
                                    // fully overwritten when present.
                                    Data.BarcodeScrambleKeyMatrice existingMatrix = Data.BarcodeScrambleKeyMatriceBase.GetByBarcodeScrambleKeyMatrixId(e.BarcodeScrambleKeyMatrixId);

                                    // Insert/Update the Barcode Scramble Matrix
                                    if (existingMatrix == null)
                                    {
                                        Data.BarcodeScrambleKeyMatrice matrix = new Data.BarcodeScrambleKeyMatrice();
                                        matrix.BarcodeScrambleKeyMatrixId = e.BarcodeScrambleKeyMatrixId;
                                        matrix.MatrixId = e.MatrixId;
                                        matrix.Search = e.Search;
                                        matrix.Replace = e.Replace;
                                        Data.BarcodeScrambleKeyMatriceBase.Insert(matrix);
                                    }
                                    else
                                    {
                                        Data.BarcodeScrambleKeyMatrice matrix = new Data.BarcodeScrambleKeyMatrice();
                                        matrix.BarcodeScrambleKeyMatrixId = e.BarcodeScrambleKeyMatrixId;
                                        matrix.MatrixId = e.MatrixId;
                                        matrix.Search = e.Search;
                                        matrix.Replace = e.Replace;
                                        Data.BarcodeScrambleKeyMatriceBase.Update(matrix);
                                    }
                                });
                                // Update/Insert The UnlimitedBarcodes
                                syncResult.UnlimitedBarcodes.ForEach(e =>
                                {
                                    // Unlimited barcodes are keyed by OrderLineItemId, so a
                                    // changed barcode for the same line item updates the row in
                                    // place.
                                    Data.UnlimitedBarcode existingUnlimitedBarcode = Data.UnlimitedBarcodeBase.GetByOrderLineItemId(e.OrderLineItemId);

                                    // Insert/Update the UnlimitedBarcode
                                    if (existingUnlimitedBarcode == null)
                                    {
                                        Data.UnlimitedBarcode unlimitedBarcode = new Data.UnlimitedBarcode();
                                        unlimitedBarcode.OrderLineItemId = e.OrderLineItemId;
                                        unlimitedBarcode.Barcode = e.Barcode;
                                        Data.UnlimitedBarcodeBase.Insert(unlimitedBarcode);
                                    }
                                    else
                                    {
                                        Data.UnlimitedBarcode unlimitedBarcode = new Data.UnlimitedBarcode();
                                        unlimitedBarcode.OrderLineItemId = e.OrderLineItemId;
                                        unlimitedBarcode.Barcode = e.Barcode;
                                        Data.UnlimitedBarcodeBase.Update(unlimitedBarcode);
                                    }
                                });
                                // Delete The Events
                                syncResult.DeletedEvents.ForEach(e =>
                                {
                                    Data.EventBase.DeleteByEventId(e.EventId);
                                });
                                // Delete The Performances
                                syncResult.DeletedPerformances.ForEach(e =>
                                {
                                    Data.PerformanceBase.DeleteByPerformanceId(e.PerformanceId);
                                });
                                // Delete The Gates
                                syncResult.DeletedGates.ForEach(e =>
                                {
                                    Data.GateBase.DeleteByGateId(e.GateId);
                                });
                                // Delete The Scanner
                                if (syncResult.DeletedScanner != null)
                                    Data.ScannerBase.DeleteByScannerId(syncResult.DeletedScanner.AccessControlScannerId);
                                // Delete The ScannerEvents
                                syncResult.DeletedScannerEvents.ForEach(e =>
                                {
                                    Data.ScannerEventBase.DeleteByEventId(e.EventId);
                                });
                                // Delete The ScannerPerformances
                                syncResult.DeletedScannerPerformances.ForEach(e =>
                                {
                                    Data.ScannerPerformanceBase.DeleteByPerformanceId(e.PerformanceId);
                                });
                                // Delete The BarcodeScrambleKeyMatrices
                                syncResult.DeletedBarcodeScrambleKeyMatrices.ForEach(e =>
                                {
                                    Data.BarcodeScrambleKeyMatriceBase.DeleteByBarcodeScrambleKeyMatrixId(e.BarcodeScrambleKeyMatrixId);
                                });
                                // Delete The UnlimitedBarcodes
                                syncResult.DeletedUnlimitedBarcodes.ForEach(e =>
                                {
                                    Data.UnlimitedBarcodeBase.DeleteByOrderLineItemId(e.OrderLineItemId);
                                });

                                /* Mark the uploaded scans as exported and delete those that are no longer needed */
                                string descrambledBarcode = "";
                                int performanceId = 0;
                                bool deleteScan = false;
                                Data.Performance scanPerformance = new Data.Performance();
                                scans.ForEach(s =>
                                {
                                    // Each scan read at the start is marked exported and saved
                                    // before the delete decision, so even scans that are kept are
                                    // not uploaded again.
                                    s.Exported = true;
                                    ScanBase.Update(s);

                                    deleteScan = false;

                                    // Unlimited, GenericCode and unrecognized types are deleted
                                    // and Tornerel scans are kept. A Ticket scan is deleted only
                                    // when its performance exists locally and has ended; one whose
                                    // performance is not found stays.
                                    switch (s.BarcodeTypeId)
                                    {
                                        case (int)Barcode.BarcodeType.Unlimited:
                                            deleteScan = true;
                                            break;
                                        case (int)Barcode.BarcodeType.Ticket:

                                            descrambledBarcode = Barcode.DescrambleSkiDataBarcode(s.Barcode);
                                            // The performance id is the four characters starting
                                            // at index 3 of the descrambled barcode: "XYZ0123..."
                                            // gives 123. A shorter or non-numeric string throws.
                                            // The exception is then logged by the catch below, and
                                            // the remaining scans are left unprocessed, while the
                                            // earlier ones are already saved.
                                            performanceId = Convert.ToInt32(descrambledBarcode.Substring(3, 4));

                                            scanPerformance = Data.PerformanceBase.GetByPerformanceId(performanceId);

                                            if (scanPerformance != null)
                                            {
                                                // Compared with the current UTC time; EndDate equal
                                                // to now already counts as ended.
                                                if (scanPerformance.EndDate <= System.DateTime.UtcNow)
                                                    deleteScan = true;
                                            }
                                            break;
                                        case (int)Barcode.BarcodeType.GenericCode:
                                            deleteScan = true;
                                            break;
                                        case (int)Barcode.BarcodeType.Tornerel:
                                            deleteScan = false;
                                            break;
                                        default:
                                            deleteScan = true;
                                            break;
                                    }

                                    if (deleteScan)
                                        ScanBase.DeleteByScanId(s.ScanId);
                                });
                                ServiceManager.Syncing = false;
                            }
                            else
                            {
                                ServiceManager.Syncing = false;
                            }
                        }
                        catch (ThreadAbortException tae)
                        {
                            ServiceManager.Syncing = false;
                            Error.HandleError(Name + " SyncData", tae);
                        }
                        catch (Exception e)
                        {
                            ServiceManager.Syncing = false;
                            Error.HandleError(Name + " SyncData", e);
                        }
                        finally
                        {
                            scans = null;
                            ServiceManager.Syncing = false;
                        }
                    }
                    // Also covers the null-result path, which skips the inner try and its finally.
                    ServiceManager.Syncing = false;
                    // The Tornerel export runs after the main sync whether or not the service call
                    // succeeded. On failure its exporting flag is cleared so it is not left set.
                    if (Tornerel.usesTornerel)
                    {
                        try
                        {
                            Tornerel.ExportOfflineScans(100);
                        }
                        catch (Exception e)
                        {
                            Tornerel.exportingToTornerel = false;
                            Error.HandleError(Name + " SyncData", e);
                        }
                    }
                }
            }
            catch (ObjectDisposedException ode)
            {
                Error.HandleError(Name + " SyncData", ode);
                return;
            }
            finally
            {
                // The counts are read from the local database, whether or not this call actually
                // synced. Success needs at least 100 scramble-matrix rows and at least one scanner
                // row.
                if (isInitialSync)
                {
                    int barcodeScrambleKeyMatriceCount = BarcodeScrambleKeyMatrices.GetCount();
                    int scannerCount = Scanners.GetCount();

                    Program.isInitialSyncSuccessful = barcodeScrambleKeyMatriceCount >= 100 && scannerCount >= 1;
                }

                ServiceManager.Syncing = false;
            }
        }

        /// <summary>
        /// Called from worker threads through SetOnlineStatus, so the writes are wrapped in Invoke
        /// when needed; both branches make the same assignments. Hyphens are stripped from the UID,
        /// so "1234-1234" shows as "12341234". DoEvents in finally lets the screen repaint.
        /// </summary>
        public void UpdateScannerDisplay()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    MethodInvoker del = delegate
                    {
                        TicketSystemName.Text = ScannerManager.TicketSystemName;
                        Version.Text = string.Format("v{0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        ScannerUid.Text = ScannerManager.ScannerUid.ToString().Replace("-", string.Empty);
                        ScannerName.Text = ScannerManager.Name.ToString();
                        ScannerDescription.Text = ScannerManager.Description;
                        StatusImage.Image = Program.signalQualityImage;
                        if (ScannerManager.Online)
                            StatusText.Text = ResourceManager.Text.GetString("Connected");
                        else
                            StatusText.Text = ResourceManager.Text.GetString("Disconnected");
                        Logo.Image = ScannerManager.Logo;
                    };
                    this.Invoke(del);
                }
                else
                {
                    TicketSystemName.Text = ScannerManager.TicketSystemName;
                    Version.Text = string.Format("v{0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                    ScannerUid.Text = ScannerManager.ScannerUid.ToString().Replace("-", string.Empty);
                    ScannerName.Text = ScannerManager.Name.ToString();
                    ScannerDescription.Text = ScannerManager.Description;
                    StatusImage.Image = Program.signalQualityImage;
                    if (ScannerManager.Online)
                        StatusText.Text = ResourceManager.Text.GetString("Connected");
                    else
                        StatusText.Text = ResourceManager.Text.GetString("Disconnected");
                    Logo.Image = ScannerManager.Logo;
                }
            }
            catch (ObjectDisposedException ode)
            {
                Error.HandleError(Name + " UpdateScannerDisplay", ode);
                return;
            }
            catch (Exception e)
            {
                Error.HandleError(Name + " UpdateScannerDisplay", e);
                return;
            }
            finally
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Does nothing when the scan form has not been created or is already disposed; otherwise
        /// it refreshes that form on its own UI thread.
        /// </summary>
        private void UpdateScanFormDisplay()
        {
            try
            {
                if (Program.scanForm != null && !Program.scanForm.IsDisposed)
                {
                    if (Program.scanForm.InvokeRequired)
                        Program.scanForm.Invoke(new MethodInvoker(Program.scanForm.UpdateScannerDisplay));
                    else
                        Program.scanForm.UpdateScannerDisplay();
                }
            }
            catch (ObjectDisposedException ode)
            {
                Error.HandleError(Name + " UpdateScanFormDisplay", ode);
                return;
            }
            catch (Exception e)
            {
                Error.HandleError(Name + " UpdateScanFormDisplay", e);
                return;
            }
        }

        /// <summary>
        /// Unlike the scan form, this form is not checked for null or disposal. Any resulting
        /// exception is caught and logged.
        /// </summary>
        private void UpdateScannablePerformancesFormDisplay()
        {
            try
            {
                if (Program.scannablePerformancesForm.InvokeRequired)
                    Program.scannablePerformancesForm.Invoke(new MethodInvoker(Program.scannablePerformancesForm.UpdateScannerDisplay));
                else
                    Program.scannablePerformancesForm.UpdateScannerDisplay();
            }
            catch (ObjectDisposedException ode)
            {
                Error.HandleError(Name + " UpdateScannablePerformancesFormDisplay", ode);
                return;
            }
            catch (Exception e)
            {
                Error.HandleError(Name + " UpdateScannablePerformancesFormDisplay", e);
                return;
            }
        }

        /// <summary>
        /// Changes nothing unless a local scanner row matches the current UID. In that case
        /// ScannerManager.Online keeps its old value, and SyncData keys off that value. On success
        /// the state is saved to the database and both displays are refreshed, which happens about
        /// once a second from the connection thread.
        /// </summary>
        private void SetOnlineStatus(bool online)
        {
            Data.Scanner scanner = ScannerBase.GetByScannerUid(ScannerManager.ScannerUid);
            if (scanner != null)
            {
                ScannerManager.Online = online;
                scanner.Online = online;
                ScannerBase.Update(scanner);

                UpdateScannerDisplay();
                UpdateScanFormDisplay();
            }
        }

        /// <summary>
        /// Runs on the UI thread from the constructor. It sets the button texts, refreshes this
        /// form and the two other forms, and subscribes to network events. It does not start the
        /// sync threads.
        /// </summary>
        private void Initialize()
        {
            // Set the static screen text
            LoadResources();

            // Update the display
            UpdateScannerDisplay();
            UpdateScanFormDisplay();
            UpdateScannablePerformancesFormDisplay();

            // Enable scanner notifications
            EnableScannerNotifications();
        }

        /// <summary>
        /// Unknown is shown as Entry. The image is looked up by "ScannerMode_" plus the number, so
        /// mode 2 loads "ScannerMode_2".
        /// </summary>
        public void SetScannerModeImage(int mode)
        {
            if (mode == (int)ScanType.Unknown) 
                mode = (int)ScanType.Entry;

            if (this.InvokeRequired)
            {
                MethodInvoker del = delegate
                {
                    ScannerMode.Image = (System.Drawing.Image)ResourceManager.Images.GetObject("ScannerMode_" + mode.ToString());
                };
                this.Invoke(del);
            }
            else
            {
                // Same lookup as the invoked branch, run directly when already on the UI thread.
                ScannerMode.Image = (System.Drawing.Image)ResourceManager.Images.GetObject("ScannerMode_" + mode.ToString());
            }
        }

        /// <summary>
        /// Refreshes the scan form's display before starting reading and bringing it to the front.
        /// </summary>
        private void ScanTickets_Click(object sender, EventArgs e)
        {
            UpdateScanFormDisplay();
            Program.scanForm.StartRead(true);
            
            Program.scanForm.Show();
            Program.scanForm.BringToFront();
        }

        /// <summary>
        /// The configuration form is shown with its login, so access goes through ShowLogin.
        /// </summary>
        private void Configuration_Click(object sender, EventArgs e)
        {
            Program.configurationForm.Show();
            Program.configurationForm.ShowLogin(true);
            Program.configurationForm.BringToFront();
        }

        /// <summary>
        /// Raised by DeviceManagement on the network-connected event; it can arrive on any thread.
        /// </summary>
        private void DeviceManagement_OnNetConnect()
        {
            SetOnlineStatus(true);
        }

        private void DeviceManagement_OnNetDisconnect()
        {
            SetOnlineStatus(false);
        }
        #endregion

        #region Events
        /// <summary>
        /// Refreshes the signal image each time the form is activated, since
        /// Program.signalQualityImage may have changed while another form was in front.
        /// </summary>
        private void Info_Activated(object sender, EventArgs e)
        {
            StatusImage.Image = Program.signalQualityImage;
            Application.DoEvents();
        }

        /// <summary>
        /// Brings the form in front of any other on load and resets the cursor to the default.
        /// </summary>
        private void Info_Load(object sender, EventArgs e)
        {
            // Show the form on top of any other one
            this.BringToFront();
            
            Cursor.Current = Cursors.Default;
            
            Application.DoEvents();
        }
        #endregion
    }
}
