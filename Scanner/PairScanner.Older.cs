/*
 * Pairs the device with the access-control service and then hands control to the Info form. On
 * construction it locks the screen, powers the display and selects the test or live radio button
 * from saved settings. It then looks for a scanner record already stored locally; if one exists,
 * it copies that record into the shared ScannerManager state and opens Info at once. Otherwise the
 * user picks a site and enters a password. Pair_Click saves the site choice, resets the service
 * URL, hashes the password, resolves a system UID, pairs a device UID and stores the new scanner
 * record before opening Info.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using LorleTec.Obnevio.AccessControl.Scanner.ScannerService;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

using LorleTec.Obnevio.AccessControl.Scanner.Data;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
  public class PairScanner : System.Windows.Forms.Form
  {
    /// <summary>
    /// Holds whichever environment radio button is currently checked; Pair_Click reads its Tag,
    /// which the designer sets to "dev" or "prod".
    /// </summary>
    internal System.Windows.Forms.RadioButton selectedRadioButton;
    private System.Windows.Forms.Button Pair;
    private System.Windows.Forms.Label ResponseMessage;
    private System.Windows.Forms.Button Quit;
    private System.Windows.Forms.RadioButton ProdConnect;
    private System.Windows.Forms.RadioButton DevConnect;
    private System.Windows.Forms.Label ConnectTo;
    private System.Windows.Forms.TextBox Password;
    private System.Windows.Forms.Label ProvidePasswordMessage;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public PairScanner()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // Runs after InitializeComponent because every step in Initialize touches controls created
      // there.
      Initialize();
    }

    /// <summary>
    /// Replaces designer text with localized strings; ConnectTo and the two radio buttons keep
    /// their designer text.
    /// </summary>
    public void LoadResources()
    {
      ProvidePasswordMessage.Text = ResourceManager.Text.GetString("ProvidePasswordMessage");

      Pair.Text = ResourceManager.Buttons.GetString("Pair");
      Quit.Text = ResourceManager.Buttons.GetString("Quit");
    }

    private void LoadLogo()
    {
      try
      {
        // Looks for Logo.jpg in the assembly's own directory; if the file is absent or loading
        // throws, ScannerManager.Logo is left unchanged.
        if (File.Exists(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\Logo.jpg"))
        {
          Image image = new Bitmap(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\Logo.jpg");
          ScannerManager.Logo = image;
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Both radio buttons share this handler, and unchecking one raises CheckedChanged too, so only
    /// the button that became checked is recorded.
    /// </summary>
    public void radioButton_CheckedChanged(Object sender, EventArgs e)
    {
      RadioButton RBtnSender = sender as RadioButton;
      if (RBtnSender != null)
      {
        if (RBtnSender.Checked)
        {
          selectedRadioButton = RBtnSender;
        }
      }
    }

    public void InitializeRadioButtons()
    {
      // The handlers are attached before SetRadioButtons so that setting Checked from settings
      // also fills selectedRadioButton.
      this.DevConnect.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
      this.ProdConnect.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);

      SetRadioButtons();
    }

    public void SetRadioButtons()
    {
      ServiceSettings settings = ServiceSettings.Get();

      this.DevConnect.Checked = settings.connectToDev;
      // Exactly one button ends up checked; for example, connectToDev true checks DevConnect and
      // unchecks ProdConnect, leaving selectedRadioButton pointing at DevConnect.
      this.ProdConnect.Checked = !settings.connectToDev;
    }

    public void ConfirmScannerPairing()
    {
      // Only the first stored scanner is used; with no record the form simply stays up for manual
      // pairing.
      LorleTec.Obnevio.AccessControl.Scanner.Data.Scanner scannerLocal = Scanners.Get().FirstOrDefault();
      if (scannerLocal != null)
      {
        ScannerManager.ScannerId = scannerLocal.ScannerId;
        ScannerManager.ScannerUid = scannerLocal.ScannerUid;
        // Null text fields become empty strings in ScannerManager.
        ScannerManager.Name = scannerLocal.Name ?? string.Empty;
        ScannerManager.Description = scannerLocal.Description ?? string.Empty;
        ScannerManager.TicketSystemName = scannerLocal.TicketSystemName ?? string.Empty;
        ScannerManager.Online = true;
        ScannerManager.SwacScanBufferStartMinutes = scannerLocal.SwacScanBufferStartMinutes;
        ScannerManager.SwacScanBufferEndMinutes = scannerLocal.SwacScanBufferEndMinutes;
        ScannerManager.AllowLegacyScans = scannerLocal.AllowLegacyScans;
        ScannerManager.AllowOfflineScans = scannerLocal.AllowOfflineScans;
        ScannerManager.ScannerConfigPassword = scannerLocal.ScannerConfigPassword;
        // ScannerManager.Logo is set before the Info form is created.
        this.LoadLogo();

        // Info is shown on top and starts its sync threads; this form is not closed.
        Info frmInfo = new Info();
        frmInfo.Show();
        frmInfo.TopMost = true;
        frmInfo.StartSyncThreads();
      }
    }

    public void Initialize()
    {
      // Disable Home Button.
      Interop.LockScreen(true);
      // Set display to on.
      Interop.SetDevicePower(DevicePowerState.D0);

      Interop.SetAutoSuggest(Password, false);

      InitializeRadioButtons();
      LoadResources();
      ConfirmScannerPairing();
    }

    private void Pair_Click(object sender, System.EventArgs e)
    {

      var service = new ScannerService.ScannerService();



      ServiceSettings settings = ServiceSettings.Get();
      // Any tag other than "dev" selects the live site; the setting is saved before
      // ServiceManager.SetURL runs.
      settings.connectToDev = ((RadioButton)selectedRadioButton).Tag.ToString() == "dev";
      ServiceSettings.Update(settings);

      ServiceManager.SetURL();

      Guid deviceUid = Guid.Empty;
      Guid systemUid = Guid.Empty;

      ResponseMessage.Text = "";

      // Get the UID as it is in the database, which is based on the password hash
      var sha1 = new SHA1CryptoServiceProvider();
      // The trimmed password is ASCII-encoded and hashed with SHA-1 into 20 bytes; the same hash
      // is sent to GetSystemUIDByPassword and Pair.
      byte[] bt = Encoding.ASCII.GetBytes(Password.Text.Trim());
      byte[] hash = sha1.ComputeHash(bt);

      systemUid = ServiceManager.GetSystemUIDByPassword(hash);

      // An empty Guid from the service means the password was not accepted.
      if (systemUid != Guid.Empty)
      {
        ScannerManager.SystemUid = systemUid;

        // Device UID precedence: an existing ScannerManager.DeviceUID, else
        // DeviceID.GetDeviceID(), else a new random Guid if that also returns empty.
        if (ScannerManager.DeviceUID == Guid.Empty)
        {
          deviceUid = DeviceID.GetDeviceID();
        }
        else
        {
          deviceUid = ScannerManager.DeviceUID;
        }

        if (deviceUid == Guid.Empty)
        {
          deviceUid = Guid.NewGuid();
        }

        PairResult result = ServiceManager.Pair(deviceUid, hash);
        // A null result shows nothing, since ResponseMessage was cleared above.
        if (result != null)
        {
          if (result.Successful)
          {
            // Only the id and UID come from pairing; name, description, buffers and config
            // password are reset to empty or zero.
            ScannerManager.ScannerId = result.AccessControlScannerId;
            ScannerManager.ScannerUid = deviceUid;
            ScannerManager.Name = string.Empty;
            ScannerManager.Description = string.Empty;
            ScannerManager.Online = true;
            ScannerManager.SwacScanBufferStartMinutes = 0;
            ScannerManager.SwacScanBufferEndMinutes = 0;
            ScannerManager.ScannerConfigPassword = "";


            LorleTec.Obnevio.AccessControl.Scanner.Data.Scanner newScanner = new LorleTec.Obnevio.AccessControl.Scanner.Data.Scanner();
            newScanner.ScannerId = ScannerManager.ScannerId;
            newScanner.ScannerUid = ScannerManager.ScannerUid;
            newScanner.ScannerConfigPassword = ScannerManager.ScannerConfigPassword;
            // The stored record holds only id, UID and config password, and its presence lets
            // ConfirmScannerPairing skip this screen at the next start.
            LorleTec.Obnevio.AccessControl.Scanner.Data.Scanner.Insert(newScanner);

            Password.Text = string.Empty;
            Info frmInfo = new Info();
            frmInfo.Show();
            frmInfo.TopMost = true;
            frmInfo.StartSyncThreads();
          }
          else
          {
            // Shows the service's own explanation for a refused pairing.
            ResponseMessage.Text = result.Message;
          }
        }
      }
      else
      {
        ResponseMessage.Text = "Could not validate password.";
      }
    }

    private void Quit_Click(object sender, System.EventArgs e)
    {
      // Button2 makes No the default, so an accidental confirm does not quit.
      DialogResult userChoice = MessageBox.Show(ResourceManager.Text.GetString("AreYouSureQuit"), ResourceManager.Text.GetString("Quit"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

      if (userChoice == DialogResult.Yes)
      {
        Application.DoEvents();
        // Initialize locked the screen, so it is unlocked here before the application exits.
        Interop.LockScreen(false);
        Application.Exit();
      }
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.Pair = new System.Windows.Forms.Button();
            this.ResponseMessage = new System.Windows.Forms.Label();
            this.Quit = new System.Windows.Forms.Button();
            this.ProdConnect = new System.Windows.Forms.RadioButton();
            this.DevConnect = new System.Windows.Forms.RadioButton();
            this.ConnectTo = new System.Windows.Forms.Label();
            this.Password = new System.Windows.Forms.TextBox();
            this.ProvidePasswordMessage = new System.Windows.Forms.Label();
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
            this.Pair.Click += new System.EventHandler(this.Pair_Click);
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
            this.Quit.Click += new System.EventHandler(this.Quit_Click);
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
            this.ProvidePasswordMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PairScanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 320);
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
            this.GotFocus += new System.EventHandler(this.PairScanner_GotFocus);
            this.ResumeLayout(false);

    }
    #endregion LorleTec.Obnevio.AccessControl.Scanner Code

    /// <summary>
    /// Whenever the form regains focus, the site buttons are re-read from settings, the old message
    /// is cleared and the caret returns to the password box.
    /// </summary>
    private void PairScanner_GotFocus(object sender, EventArgs e)
    {
      SetRadioButtons();
      this.ResponseMessage.Text = "";
      this.Password.Focus();
    }
  }
}
