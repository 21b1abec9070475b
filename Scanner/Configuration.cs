/*
 * A password-protected admin screen for a ticket scanner. Its Login panel sits inside the Config
 * panel and covers it, and ShowLogin switches between the two by changing Visible and the z-order.
 * A correct password unlocks either the configuration buttons (through Continue) or a change of
 * scanning mode, which then returns to scanning. Quit and Unpair both abort syncing and wait up to
 * three minutes for ServiceManager.Syncing to clear. Quit then exits the application, and Unpair
 * clears the stored data and opens the pairing form. State is shared through static members of
 * ScannerManager, Tornerel and the forms held on Program.
 */
namespace LorleTec.Obnevio.AccessControl.Scanner
{
	#region Using Directives

	using System;
    using System.Drawing;
    using System.Reflection;
	using System.Windows.Forms;
    using System.IO;
    using LorleTec.Obnevio.AccessControl.Scanner.Data;

	#endregion

	/// <summary>
	/// Login has the same size as Config and sits at its origin, so the configuration buttons are
	/// visible only when Login is hidden or sent behind them.
	/// </summary>
	public class Configuration : Form
	{
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose; the finalizer path
			// (disposing false) skips them.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Config = new System.Windows.Forms.Panel();
            this.ExportTornerelOfflineScans = new System.Windows.Forms.Button();
            this.Back = new System.Windows.Forms.Button();
            this.Quit = new System.Windows.Forms.Button();
            this.Unpair = new System.Windows.Forms.Button();
            this.Logo = new System.Windows.Forms.PictureBox();
            this.ViewScannablePerformances = new System.Windows.Forms.LinkLabel();
            this.Login = new System.Windows.Forms.Panel();
            this.ViewScannerInfo = new System.Windows.Forms.LinkLabel();
            this.ChangeScanningMode = new System.Windows.Forms.Button();
            this.EnterPassword = new System.Windows.Forms.Label();
            this.Continue = new System.Windows.Forms.Button();
            this.ScanTickets = new System.Windows.Forms.Button();
            this.AdminPassword = new System.Windows.Forms.TextBox();
            this.Config.SuspendLayout();
            this.Login.SuspendLayout();
            this.SuspendLayout();
            // 
            // Config
            // 
            this.Config.Controls.Add(this.ExportTornerelOfflineScans);
            this.Config.Controls.Add(this.Back);
            this.Config.Controls.Add(this.Quit);
            this.Config.Controls.Add(this.Unpair);
            this.Config.Controls.Add(this.Logo);
            this.Config.Controls.Add(this.ViewScannablePerformances);
            this.Config.Controls.Add(this.Login);
            this.Config.Location = new System.Drawing.Point(3, 3);
            this.Config.Name = "Config";
            this.Config.Size = new System.Drawing.Size(235, 317);
            // 
            // ExportTornerelOfflineScans
            // 
            this.ExportTornerelOfflineScans.BackColor = System.Drawing.Color.Gainsboro;
            this.ExportTornerelOfflineScans.Location = new System.Drawing.Point(0, 157);
            this.ExportTornerelOfflineScans.Name = "ExportTornerelOfflineScans";
            this.ExportTornerelOfflineScans.Size = new System.Drawing.Size(234, 40);
            this.ExportTornerelOfflineScans.TabIndex = 5;
            this.ExportTornerelOfflineScans.Click += new System.EventHandler(this.ExportTornerelOfflineScans_Click);
            this.ExportTornerelOfflineScans.EnabledChanged += new System.EventHandler(this.ExportTornerelOfflineScans_EnabledChanged);
            // 
            // Back
            // 
            this.Back.BackColor = System.Drawing.Color.Gainsboro;
            this.Back.Location = new System.Drawing.Point(117, 203);
            this.Back.Name = "Back";
            this.Back.Size = new System.Drawing.Size(115, 40);
            this.Back.TabIndex = 7;
            this.Back.Text = "Back";
            this.Back.Click += new System.EventHandler(this.Back_Click);
            // 
            // Quit
            // 
            this.Quit.BackColor = System.Drawing.Color.Gainsboro;
            this.Quit.Location = new System.Drawing.Point(0, 249);
            this.Quit.Name = "Quit";
            this.Quit.Size = new System.Drawing.Size(234, 40);
            this.Quit.TabIndex = 8;
            this.Quit.Text = "Quit";
            this.Quit.Click += new System.EventHandler(this.Quit_Click);
            // 
            // Unpair
            // 
            this.Unpair.BackColor = System.Drawing.Color.Gainsboro;
            this.Unpair.Location = new System.Drawing.Point(0, 203);
            this.Unpair.Name = "Unpair";
            this.Unpair.Size = new System.Drawing.Size(115, 40);
            this.Unpair.TabIndex = 6;
            this.Unpair.Text = "Unpair";
            this.Unpair.Click += new System.EventHandler(this.Unpair_Click);
            // 
            // Logo
            // 
            this.Logo.Location = new System.Drawing.Point(-2, 1);
            this.Logo.Name = "Logo";
            this.Logo.Size = new System.Drawing.Size(234, 71);
            this.Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.Logo.Visible = false;
            // 
            // ViewScannablePerformances
            // 
            this.ViewScannablePerformances.Location = new System.Drawing.Point(18, 295);
            this.ViewScannablePerformances.Name = "ViewScannablePerformances";
            this.ViewScannablePerformances.Size = new System.Drawing.Size(198, 20);
            this.ViewScannablePerformances.TabIndex = 9;
            this.ViewScannablePerformances.Text = "View Scannable Performances";
            this.ViewScannablePerformances.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ViewScannablePerformances.Click += new System.EventHandler(this.ViewScannablePerformances_Click);
            // 
            // Login
            // 
            this.Login.Controls.Add(this.ViewScannerInfo);
            this.Login.Controls.Add(this.ChangeScanningMode);
            this.Login.Controls.Add(this.EnterPassword);
            this.Login.Controls.Add(this.Continue);
            this.Login.Controls.Add(this.ScanTickets);
            this.Login.Controls.Add(this.AdminPassword);
            this.Login.Location = new System.Drawing.Point(0, 0);
            this.Login.Name = "Login";
            this.Login.Size = new System.Drawing.Size(235, 317);
            // 
            // ViewScannerInfo
            // 
            this.ViewScannerInfo.Location = new System.Drawing.Point(35, 285);
            this.ViewScannerInfo.Name = "ViewScannerInfo";
            this.ViewScannerInfo.Size = new System.Drawing.Size(165, 20);
            this.ViewScannerInfo.TabIndex = 4;
            this.ViewScannerInfo.Text = "View Scanner Info";
            this.ViewScannerInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ViewScannerInfo.Click += new System.EventHandler(this.ViewScannerInfo_Click);
            // 
            // ChangeScanningMode
            // 
            this.ChangeScanningMode.BackColor = System.Drawing.Color.Gainsboro;
            this.ChangeScanningMode.Location = new System.Drawing.Point(35, 164);
            this.ChangeScanningMode.Name = "ChangeScanningMode";
            this.ChangeScanningMode.Size = new System.Drawing.Size(165, 40);
            this.ChangeScanningMode.TabIndex = 2;
            this.ChangeScanningMode.Text = "Change Scanning Mode";
            this.ChangeScanningMode.Click += new System.EventHandler(this.ChangeScanningMode_Click);
            // 
            // EnterPassword
            // 
            this.EnterPassword.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.EnterPassword.Location = new System.Drawing.Point(3, 21);
            this.EnterPassword.Name = "EnterPassword";
            this.EnterPassword.Size = new System.Drawing.Size(229, 51);
            this.EnterPassword.Text = "Enter Scanner \r\nConfiguration Password\r\nand then choose action button.\r\n";
            this.EnterPassword.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Continue
            // 
            this.Continue.BackColor = System.Drawing.Color.Gainsboro;
            this.Continue.Location = new System.Drawing.Point(35, 111);
            this.Continue.Name = "Continue";
            this.Continue.Size = new System.Drawing.Size(165, 40);
            this.Continue.TabIndex = 1;
            this.Continue.Text = "Configuration";
            this.Continue.Click += new System.EventHandler(this.Continue_Click);
            // 
            // ScanTickets
            // 
            this.ScanTickets.BackColor = System.Drawing.Color.Gainsboro;
            this.ScanTickets.Location = new System.Drawing.Point(35, 217);
            this.ScanTickets.Name = "ScanTickets";
            this.ScanTickets.Size = new System.Drawing.Size(165, 40);
            this.ScanTickets.TabIndex = 3;
            this.ScanTickets.Click += new System.EventHandler(this.ScanTickets_Click);
            // 
            // AdminPassword
            // 
            this.AdminPassword.Location = new System.Drawing.Point(18, 75);
            this.AdminPassword.Name = "AdminPassword";
            this.AdminPassword.PasswordChar = '*';
            this.AdminPassword.Size = new System.Drawing.Size(198, 21);
            this.AdminPassword.TabIndex = 0;
            // 
            // Configuration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.Config);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Configuration";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.Configuration_Activated);
            this.Config.ResumeLayout(false);
            this.Login.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion


		#endregion

		public Configuration()
		{
			// InitializeComponent must run first, because Initialize sets text and visibility on
			// the controls it creates.
			InitializeComponent();
			Initialize();
		}

		/// <summary>
		/// Replaces the designer captions with localized strings. ScanTickets and
		/// ExportTornerelOfflineScans have no designer text, so these lines give them their only
		/// caption.
		/// </summary>
		void LoadResources() {

			this.Unpair.Text = ResourceManager.Buttons.GetString("Unpair");
			this.Back.Text = ResourceManager.Buttons.GetString("Back");
			this.Quit.Text = ResourceManager.Buttons.GetString("Quit");
			this.Continue.Text = ResourceManager.Buttons.GetString("Configuration");
            this.EnterPassword.Text = ResourceManager.Text.GetString("ProvideAdminPasswordMessage");
            this.ExportTornerelOfflineScans.Text = ResourceManager.Buttons.GetString("ExportTornerelOfflineScans");
            this.ScanTickets.Text = ResourceManager.Buttons.GetString("ScanTickets");
		}

		/// <summary>
		/// When showlogin is true, the password controls are shown on top and the password box gets
		/// focus. When it is false, they are hidden and the configuration buttons are brought
		/// forward. Only the direct path also moves ViewScannablePerformances.
		/// </summary>
		public void ShowLogin(bool showlogin) {
			// Controls may only be touched on the thread that created them, so calls from another
			// thread are marshalled through Invoke.
			if (this.InvokeRequired) {
				this.Invoke((MethodInvoker) delegate {
					this.Login.Visible = showlogin;
					this.AdminPassword.Visible = showlogin;
					this.EnterPassword.Visible = showlogin;
					this.Continue.Visible = showlogin;
                    this.ChangeScanningMode.Visible = showlogin;
                    // Export is only possible while the configuration buttons are shown, Tornerel
                    // is in use and no export is running.
                    this.ExportTornerelOfflineScans.Enabled = !showlogin && (Tornerel.usesTornerel && !Tornerel.exportingToTornerel);
					if (showlogin) {
						this.Login.BringToFront();
						this.AdminPassword.BringToFront();
						this.EnterPassword.BringToFront();
						this.Continue.BringToFront();
                        this.ChangeScanningMode.BringToFront();
                        // Sending these buttons behind the full-size Login panel hides them while
                        // the password is asked for.
                        this.ExportTornerelOfflineScans.SendToBack();
						this.Unpair.SendToBack();
						this.Back.SendToBack();
						this.Quit.SendToBack();
						// Focusing the panel and then the text box leaves keyboard input in the
						// password field.
						this.Login.Focus();
						this.AdminPassword.Focus();
					} else {
						this.Login.SendToBack();
						this.AdminPassword.SendToBack();
						this.EnterPassword.SendToBack();
						this.Continue.SendToBack();
                        this.ChangeScanningMode.SendToBack();
                        this.ExportTornerelOfflineScans.BringToFront();
						this.Unpair.BringToFront();
						this.Back.BringToFront();
						this.Quit.BringToFront();
					}
				});
			} else {
				this.Login.Visible = showlogin;
				this.AdminPassword.Visible = showlogin;
				this.EnterPassword.Visible = showlogin;
				this.Continue.Visible = showlogin;
                this.ChangeScanningMode.Visible = showlogin; 
                this.Login.BringToFront();
				this.AdminPassword.BringToFront();
				this.EnterPassword.BringToFront();
				this.Continue.BringToFront();
                this.ChangeScanningMode.BringToFront();
                // Setting Enabled fires EnabledChanged only when the value changes, which swaps
                // the button caption. For example, with showlogin false, usesTornerel true and no
                // export running, Enabled becomes true and the normal caption is shown.
                this.ExportTornerelOfflineScans.Enabled = !showlogin && (Tornerel.usesTornerel && !Tornerel.exportingToTornerel);
				if (showlogin) {
					this.Login.BringToFront();
					this.AdminPassword.BringToFront();
					this.EnterPassword.BringToFront();
					this.Continue.BringToFront();
                    this.ChangeScanningMode.BringToFront();
                    this.ExportTornerelOfflineScans.SendToBack();
					this.Unpair.SendToBack();
					this.Back.SendToBack();
					this.Quit.SendToBack();
					this.ViewScannablePerformances.SendToBack();
					this.Login.Focus();
					this.AdminPassword.Focus();
				} else {
					this.Login.SendToBack();
					this.AdminPassword.SendToBack();
					this.EnterPassword.SendToBack();
					this.Continue.SendToBack();
                    this.ChangeScanningMode.SendToBack();
                    this.ExportTornerelOfflineScans.BringToFront();
					this.Unpair.BringToFront();
					this.Back.BringToFront();
					this.Quit.BringToFront();
					this.ViewScannablePerformances.BringToFront();
				}
			}
		}

		/// <summary>
		/// Trims the typed text and compares it by exact, case-sensitive string equality, so "  abc
		/// " matches "abc". On a match the box is cleared, so a later visit needs the password
		/// again.
		/// </summary>
		private bool IsValidPasswordEntered() {
			if (AdminPassword.Text.Trim() == ScannerManager.ScannerConfigPassword) {
				AdminPassword.Text = "";
				return true;
			} else {
				MessageBox.Show(ResourceManager.Text.GetString("InvalidPassword"));
				AdminPassword.Focus();
				// Selecting the whole wrong entry lets the next keystrokes replace it. An empty
				// box has nothing to select.
				if (AdminPassword.Text.Length > 0) {
					AdminPassword.Select(0, AdminPassword.Text.Length);
				}
				return false;
			}
		}

		/// <summary>
		/// Loads the captions and sets the export button's visibility. If the stored scanner still
		/// has mode Unknown, it is saved as Entry in both ScannerManager and the database before
		/// the info form's mode image is set. If no scanner is stored, the mode is left alone.
		/// </summary>
		private void Initialize() {
			LoadResources();

            // The export button only appears on devices that use Tornerel.
            ExportTornerelOfflineScans.Visible = Tornerel.usesTornerel;

            Data.Scanner scanner = Data.Scanner.GetByScannerUid(ScannerManager.ScannerUid);
            if (scanner != null) {
                if (scanner.Mode == (int)ScanType.Unknown) {
                    ScannerManager.Mode = (int)ScanType.Entry;
                    scanner.Mode = (int)ScanType.Entry;
                    Data.Scanner.Update(scanner);
                }
                Program.infoForm.SetScannerModeImage(scanner.Mode);
            }
		}

        private void Continue_Click(object sender, EventArgs e)
        {
            // Only a correct password swaps the login controls for the configuration buttons.
            if (IsValidPasswordEntered())
            {
                ShowLogin(false);
            }
        }

		/// <summary>
		/// Needs no password; it only returns to scanning.
		/// </summary>
		private void ScanTickets_Click(object sender, EventArgs e) {
			BackToScan();
		}

		/// <summary>
		/// Hides the configuration buttons again, so they need the password once more.
		/// </summary>
		private void Back_Click(object sender, EventArgs e) {
			this.ShowLogin(true);
		}

		private void Quit_Click(object sender, EventArgs e) {
			// Button2 (No) is the default, so a stray Enter does not quit.
			DialogResult result = MessageBox.Show(ResourceManager.Text.GetString("AreYouSureQuit"), ResourceManager.Text.GetString("Quit"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (result == DialogResult.Yes) {
				try {
					// Pumps pending messages so the closed dialog repaints before the wait cursor
					// appears.
					Application.DoEvents();
					Cursor.Current = Cursors.WaitCursor;
					Interop.LockScreen(false);
					try {
						// Any failure here is logged, and the finally block still carries the
						// shutdown through.
						Program.infoForm.AbortSync();
					} catch (ObjectDisposedException ex) {
						// may have already been disposed
						Error.HandleError(this.Name + " Quit_Click", ex); } catch (Exception ex) {
						Error.HandleError(this.Name + " Quit_Click", ex);
					} finally {
						try {
							int minutes = 0;
							DateTime startTime = DateTime.Now;
							// Pumps messages until syncing stops or three minutes pass.
							// TimeSpan.Minutes is the minutes component of the elapsed time, which
							// reaches 3 once three full minutes have elapsed.
							while ((ServiceManager.Syncing == true) && (minutes < 3)) {
								Application.DoEvents();
								minutes = (DateTime.Now - startTime).Minutes;
							}
							// Remaining sync threads are aborted after the wait, whether or not
							// the sync finished.
							Program.infoForm.AbortSyncThreads();
							Program.CleanUp();
							Application.Exit();
						} catch (ObjectDisposedException ex) {
							// may have already been disposed
							Error.HandleError(this.Name + " Quit_Click", ex);						
						}					
					}
				} catch (ObjectDisposedException ex) {
					Error.HandleError(this.Name + " Quit_Click", ex);
				}
			}
		}

		/// <summary>
		/// After a confirmation that defaults to No, deletes the rows of each local table one at a
		/// time and sets connectToDev to true. It then deletes Logo.jpg and resets the in-memory
		/// scanner identity before aborting sync. The first exception during deletion stops the
		/// remaining deletes, but it is logged and unpairing still continues.
		/// </summary>
		private void Unpair_Click(object sender, EventArgs e) {
			DialogResult result = MessageBox.Show(ResourceManager.Text.GetString("AreYouSureUnpair"), ResourceManager.Text.GetString("Unpair"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (result == DialogResult.Yes) {
				try {
					Cursor.Current = Cursors.WaitCursor;
					Application.DoEvents();
					
					Data.BarcodeScrambleKeyMatrices.Get().ForEach(o => {
						Data.BarcodeScrambleKeyMatrice.DeleteByBarcodeScrambleKeyMatrixId(o.BarcodeScrambleKeyMatrixId);
					});
					Data.ScannerPerformances.Get().ForEach(o => {
						Data.ScannerPerformance.DeleteByPerformanceId(o.PerformanceId);
					});
					Data.ScannerEvents.Get().ForEach(o => {
						Data.ScannerEvent.DeleteByEventId(o.EventId);
					});
					Data.Gates.Get().ForEach(o => {
						Data.Gate.DeleteByGateId(o.GateId);
					});
					Data.Events.Get().ForEach(o => {
						Data.Event.DeleteByEventId(o.EventId);
					});
					Data.Performances.Get().ForEach(o => {
						Data.Performance.DeleteByPerformanceId(o.PerformanceId);
					});
					Data.Scans.Get().ForEach(o => {
						Data.Scan.DeleteByScanId(o.ScanId);
					});
					Data.Scanners.Get().ForEach(o => {
						Data.Scanner.DeleteByScannerId(o.ScannerId);
					});
					Data.UnlimitedBarcodes.Get().ForEach(o => {
						Data.UnlimitedBarcode.DeleteByOrderLineItemId(o.OrderLineItemId);
					});
					Data.ServiceSettings settings = Data.ServiceSettings.Get();
					settings.connectToDev = true;
					Data.ServiceSettings.Update(settings);
				} catch (Exception ex) {
					Error.HandleError(this.Name + " Unpair_Click", ex);
				}
				try {
					// CodeBase is a URI, so Uri.LocalPath turns it into a file path, and Logo.jpg
					// is looked for in the executable's folder.
					if (File.Exists(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + "\\Logo.jpg")) {
                        File.Delete(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + "\\Logo.jpg");
					}
				} catch (Exception ex) {
					Error.HandleError(this.Name + " Unpair_Click", ex);
				}
				// Clearing the in-memory identity matches the emptied tables, and the mode falls
				// back to Entry.
				ScannerManager.ScannerId = 0;
				ScannerManager.ScannerUid = System.Guid.Empty;
				ScannerManager.Name = string.Empty;
				ScannerManager.Description = string.Empty;
				ScannerManager.TicketSystemName = string.Empty;
				ScannerManager.Logo = null;
				ScannerManager.DeviceUID = System.Guid.Empty;
				ScannerManager.Mode = (int)ScanType.Entry;

				Program.infoForm.AbortSync();
				try {
					int minutes = 0;
					DateTime startTime = DateTime.Now;
					// The same bounded wait as Quit, so the pairing form only opens once syncing
					// has stopped or three minutes have passed.
					while ((ServiceManager.Syncing == true) && (minutes < 3)) {
						Application.DoEvents();
						minutes = (DateTime.Now - startTime).Minutes;
					}
					Program.infoForm.AbortSyncThreads();
					Cursor.Current = Cursors.Default;
					Program.pairScannerForm.Show();
					Program.pairScannerForm.BringToFront();
				} catch (Exception ex) {
					Error.HandleError(this.Name + " Unpair_Click", ex);
				}
			}
		}

		/// <summary>
		/// exportMsg starts as the generic error text and is replaced by the export's result or by
		/// an exception message. Both finally blocks reset exportingToTornerel, and the outer one
		/// always re-enables the button.
		/// </summary>
		private void ExportTornerelOfflineScans_Click(object sender, EventArgs e)
		{

			string exportMsg = ResourceManager.Validation.GetString("TornerelGenericExportError");
 
			string exportResult = ResourceManager.Text.GetString("ConfirmTornerelExport");
			string exportTitle = ResourceManager.Text.GetString("ConfirmTornerelExportTitle");

			int offlineScansToExport = 0;
			bool exportContinue = true;

			try {

				// Get # offline scans...
                offlineScansToExport = Data.Scans.GetTornerelOfflineScanCount();

				// With 0 pending scans, an "all exported" notice is shown and nothing is exported.
				// Otherwise the confirmation text is formatted with placeholders {0} to {4}. For
				// example, 1 gives ("is", "1", "") and 5 gives ("are", "5", "s"), followed by two
				// line breaks in both cases.
				switch (offlineScansToExport) {
					case 0:
						exportResult = ResourceManager.Text.GetString("AllTornerelScansExported");
						exportTitle = ResourceManager.Text.GetString("AllTornerelScansExportedTitle");
						exportContinue = false;
						break;
					case 1:
						exportResult = string.Format(exportResult, "is", "1", "", Environment.NewLine, Environment.NewLine);
						break;
					default:
						exportResult = string.Format(exportResult, "are", offlineScansToExport.ToString(), "s", Environment.NewLine, Environment.NewLine);
						break;
				}

				// show confirmation, if 1 or more
				if (exportContinue) {
					// The question defaults to No, so only an explicit Yes starts the export.
					exportContinue = MessageBox.Show(exportResult, exportTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
					if (exportContinue) {

						try {
							// Disabling the button fires EnabledChanged, which shows the
							// in-progress caption while the export runs.
							ExportTornerelOfflineScans.Enabled = false;
							Cursor.Current = Cursors.WaitCursor;
							System.Windows.Forms.Cursor.Show();
							Application.DoEvents();
							
							exportMsg  = Tornerel.ExportOfflineScans(0);

						}catch (Exception ex ) {
							exportMsg = ex.Message;
						} finally {
							Tornerel.exportingToTornerel = false;
							MessageBox.Show(exportMsg);
						}

					}
				} else {
					MessageBox.Show(exportResult, exportTitle);
				}

			} catch (Exception ex) {
				exportMsg = ex.Message;
				MessageBox.Show(exportMsg);
			} finally {
				Tornerel.exportingToTornerel = false;
				// Re-enabling the button restores its normal caption through EnabledChanged.
				ExportTornerelOfflineScans.Enabled = true;
				Cursor.Current = Cursors.Default;
			}

		}

		/// <summary>
		/// Keeps the caption in step with Enabled: the normal label when enabled, the in-progress
		/// label when disabled.
		/// </summary>
		private void ExportTornerelOfflineScans_EnabledChanged(object sender, EventArgs e) {
			if (ExportTornerelOfflineScans.Enabled) {
				this.ExportTornerelOfflineScans.Text = ResourceManager.Buttons.GetString("ExportTornerelOfflineScans");
			} else {
				this.ExportTornerelOfflineScans.Text = ResourceManager.Buttons.GetString("TornerelExportInProgress");
			}
		}

		#region 
		// survey mode 

		private void ChangeMode_Click(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// Writes the mode to both ScannerManager and the stored scanner so they stay the same. A
		/// null scanner changes neither.
		/// </summary>
		private void SetScannerMode(Data.Scanner scanner, int mode) {
			if (scanner !=null) {
				ScannerManager.Mode = mode;
				scanner.Mode = mode;
				Data.Scanner.Update(scanner);
			}
		}

		#endregion


		private void ViewScannablePerformances_Click(object sender, System.EventArgs e) {
			// The display is refreshed before the form is shown, so it reflects the current data.
			Program.scannablePerformancesForm.UpdateScannerDisplay();
			Program.scannablePerformancesForm.Show();
			Program.scannablePerformancesForm.BringToFront();
		}

		private void BackToScan() {			
			// Clearing the box means a return to this screen asks for the password again.
			this.AdminPassword.Text = "";
			Program.scanForm.StartRead(true);
			Program.scanForm.Show();
			Program.scanForm.BringToFront();
		}

        /// <summary>
        /// Steps the mode one value up the ScanType numbering, treating Unknown as Entry and
        /// wrapping past Exit back to Entry. The change is applied only if the user confirms it in
        /// the ChangeScanningMode dialog.
        /// </summary>
        private void ChangeScanningMode_Click(object sender, EventArgs e)
        {
            if (IsValidPasswordEntered())
            {
                Data.Scanner scanner = Data.Scanner.GetByScannerUid(ScannerManager.ScannerUid);
                // No scanner is stored after Unpair: there is no mode to change, as in SetScannerMode.
                if (scanner == null)
                {
                    return;
                }
                int mode = scanner.Mode;
                int newMode = 0;
                string scannerModeChangeMessage = "";
                if (mode == (int)ScanType.Unknown)
                {
                    mode = (int)ScanType.Entry;
                }
                newMode = mode + 1;
                if (newMode > (int)ScanType.Exit)
                {
                    newMode = (int)ScanType.Entry;
                }
                // The new mode's name is read from the ScannerMode table, parsed into
                // ScannerModeNameType and upper-cased for the dialog. Enum.Parse throws if the
                // stored name matches no member.
                scannerModeChangeMessage = ((ScannerModeNameType)Enum.Parse(typeof(ScannerModeNameType), Data.ScannerMode.GetByScannerModeId(newMode).ScannerModeName)).ToString().ToUpper();
                ChangeScanningMode changeScanningMode = new ChangeScanningMode(scannerModeChangeMessage);
                DialogResult result = changeScanningMode.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                changeScanningMode.Dispose();
                if (result == DialogResult.Yes)
                {
                    SetScannerMode(scanner, newMode);
                    Program.infoForm.SetScannerModeImage(newMode);
                    BackToScan();
                }
                else
                {
                    // On any answer but Yes, the mode is left unchanged and the password box gets
                    // focus again.
                    this.BringToFront();
                    this.Login.Focus();
                    this.AdminPassword.Focus();
                }
            }           
        }
        private void Configuration_Activated(object sender, EventArgs e)
        {
            // Puts focus back in the password box each time the form becomes active.
            this.Login.Focus();
            this.AdminPassword.Focus();
        }


        private void ViewScannerInfo_Click(object sender, EventArgs e)
        {
            // Buttons are set up for the configuration source before the info form is shown.
            Program.infoForm.ConfigureButtons(Program.InfoSource.Configuration);
            Program.infoForm.Show();
            Program.infoForm.BringToFront();
        }

		#region Private Fields

		/// <summary>
		/// Config holds Login and the configuration buttons as siblings, which is what lets z-order
		/// decide which of them is visible.
		/// </summary>
		private System.Windows.Forms.Panel Config;
		private System.Windows.Forms.PictureBox Logo;
		private System.Windows.Forms.Button Back;
		private System.Windows.Forms.Button Quit;
		private System.Windows.Forms.Button Unpair;
		private System.Windows.Forms.Panel Login;
		private System.Windows.Forms.TextBox AdminPassword;
		private System.Windows.Forms.Button Continue;
		private System.Windows.Forms.Label EnterPassword;
		private System.Windows.Forms.Button ScanTickets;
		private System.Windows.Forms.Button ExportTornerelOfflineScans;
        private System.Windows.Forms.LinkLabel ViewScannablePerformances;
        private Button ChangeScanningMode;
        private System.Windows.Forms.LinkLabel ViewScannerInfo;
		#endregion

		/// <summary>
		/// The MethodInvoker cast in ShowLogin refers to this nested parameterless void delegate,
		/// which Invoke can call.
		/// </summary>
		private delegate void MethodInvoker();
	}
}
