namespace LorleTec.Obnevio.AccessControl.Scanner
{
    partial class Scan
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Barcode = new System.Windows.Forms.TextBox();
            this.ScanTicket = new System.Windows.Forms.Button();
            this.StatusMessage = new System.Windows.Forms.Label();
            this.StatusImage = new System.Windows.Forms.PictureBox();
            this.StatusText = new System.Windows.Forms.Label();
            this.Logo = new System.Windows.Forms.PictureBox();
            this.Back = new System.Windows.Forms.Button();
            this.ConnStatusText = new System.Windows.Forms.Label();
            this.ConnStatusImage = new System.Windows.Forms.PictureBox();
            this.ClockTimer = new System.Windows.Forms.Timer();
            this.Clock = new System.Windows.Forms.Label();
            this.BatteryStatus = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // Barcode
            // 
            this.Barcode.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.Barcode.Location = new System.Drawing.Point(3, 101);
            this.Barcode.Name = "Barcode";
            this.Barcode.Size = new System.Drawing.Size(234, 29);
            this.Barcode.TabIndex = 0;
            this.Barcode.WordWrap = false;
            // 
            // ScanTicket
            // 
            this.ScanTicket.BackColor = System.Drawing.Color.Gainsboro;
            this.ScanTicket.Location = new System.Drawing.Point(3, 136);
            this.ScanTicket.Name = "ScanTicket";
            this.ScanTicket.Size = new System.Drawing.Size(115, 40);
            this.ScanTicket.TabIndex = 1;
            this.ScanTicket.Text = "Scan Ticket";
            this.ScanTicket.Click += new System.EventHandler(this.ScanBarcode_Click);
            // 
            // StatusMessage
            // 
            this.StatusMessage.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.StatusMessage.Location = new System.Drawing.Point(5, 210);
            this.StatusMessage.Name = "StatusMessage";
            this.StatusMessage.Size = new System.Drawing.Size(234, 66);
            // 
            // StatusImage
            // 
            this.StatusImage.Location = new System.Drawing.Point(5, 184);
            this.StatusImage.Name = "StatusImage";
            this.StatusImage.Size = new System.Drawing.Size(25, 26);
            // 
            // StatusText
            // 
            this.StatusText.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
            this.StatusText.Location = new System.Drawing.Point(30, 179);
            this.StatusText.Name = "StatusText";
            this.StatusText.Size = new System.Drawing.Size(203, 31);
            // 
            // Logo
            // 
            this.Logo.Location = new System.Drawing.Point(3, 2);
            this.Logo.Name = "Logo";
            this.Logo.Size = new System.Drawing.Size(234, 57);
            this.Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // Back
            // 
            this.Back.BackColor = System.Drawing.Color.Gainsboro;
            this.Back.Location = new System.Drawing.Point(122, 136);
            this.Back.Name = "Back";
            this.Back.Size = new System.Drawing.Size(115, 40);
            this.Back.TabIndex = 4;
            this.Back.Text = "Back";
            this.Back.Click += new System.EventHandler(this.Back_Click);
            // 
            // ConnStatusText
            // 
            this.ConnStatusText.Font = new System.Drawing.Font("Tahoma", 21F, System.Drawing.FontStyle.Bold);
            this.ConnStatusText.Location = new System.Drawing.Point(30, 62);
            this.ConnStatusText.Name = "ConnStatusText";
            this.ConnStatusText.Size = new System.Drawing.Size(207, 31);
            // 
            // ConnStatusImage
            // 
            this.ConnStatusImage.Location = new System.Drawing.Point(3, 69);
            this.ConnStatusImage.Name = "ConnStatusImage";
            this.ConnStatusImage.Size = new System.Drawing.Size(25, 26);
            // 
            // ClockTimer
            // 
            this.ClockTimer.Enabled = true;
            this.ClockTimer.Interval = 500;
            this.ClockTimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Clock
            // 
            this.Clock.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.Clock.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Clock.Location = new System.Drawing.Point(5, 294);
            this.Clock.Name = "Clock";
            this.Clock.Size = new System.Drawing.Size(180, 23);
            // 
            // BatteryStatus
            // 
            this.BatteryStatus.Location = new System.Drawing.Point(192, 294);
            this.BatteryStatus.Name = "BatteryStatus";
            this.BatteryStatus.Size = new System.Drawing.Size(45, 23);
            // 
            // Scan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.BatteryStatus);
            this.Controls.Add(this.Clock);
            this.Controls.Add(this.ConnStatusText);
            this.Controls.Add(this.ConnStatusImage);
            this.Controls.Add(this.Back);
            this.Controls.Add(this.Logo);
            this.Controls.Add(this.StatusText);
            this.Controls.Add(this.StatusImage);
            this.Controls.Add(this.StatusMessage);
            this.Controls.Add(this.ScanTicket);
            this.Controls.Add(this.Barcode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Scan";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Scan_Closing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox Barcode;
        private System.Windows.Forms.Button ScanTicket;
        private System.Windows.Forms.Label StatusMessage;
        private System.Windows.Forms.PictureBox StatusImage;
        private System.Windows.Forms.Label StatusText;
        private System.Windows.Forms.PictureBox Logo;
        private System.Windows.Forms.Button Back;
        private System.Windows.Forms.Label ConnStatusText;
        private System.Windows.Forms.PictureBox ConnStatusImage;
        private System.Windows.Forms.Timer ClockTimer;
        private System.Windows.Forms.Label Clock;
        private System.Windows.Forms.PictureBox BatteryStatus;
    }
}
