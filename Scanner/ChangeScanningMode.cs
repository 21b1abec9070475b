/*
 * A borderless 240 by 320 dialog whose two buttons carry DialogResult values, so a click ends
 * ShowDialog with no handler code.
 */
using System;
using System.Windows.Forms;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Asks to confirm the switch to the scanning mode named in the message; ShowDialog returns
    /// Yes or No.
    /// </summary>
    public class ChangeScanningMode : Form
    {
        private System.Windows.Forms.Label Message;
        private System.Windows.Forms.Button Yes;
        private System.Windows.Forms.Button No;

        public ChangeScanningMode(string message)
        {
            InitializeComponent();
            // Set after InitializeComponent, which creates the label.
            this.Message.Text = message;
        }

        private void InitializeComponent()
        {
            this.Message = new System.Windows.Forms.Label();
            this.Yes = new System.Windows.Forms.Button();
            this.No = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Message
            // 
            this.Message.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.Message.Location = new System.Drawing.Point(3, 60);
            this.Message.Name = "Message";
            this.Message.Size = new System.Drawing.Size(234, 80);
            this.Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Yes
            // 
            this.Yes.BackColor = System.Drawing.Color.Gainsboro;
            this.Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Yes.Location = new System.Drawing.Point(3, 229);
            this.Yes.Name = "Yes";
            this.Yes.Size = new System.Drawing.Size(114, 40);
            this.Yes.Text = "Yes";
            // 
            // No
            // 
            this.No.BackColor = System.Drawing.Color.Gainsboro;
            this.No.DialogResult = System.Windows.Forms.DialogResult.No;
            this.No.Location = new System.Drawing.Point(123, 229);
            this.No.Name = "No";
            this.No.Size = new System.Drawing.Size(114, 40);
            this.No.Text = "No";
            // 
            // ChangeScanningMode
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.Message);
            this.Controls.Add(this.Yes);
            this.Controls.Add(this.No);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ChangeScanningMode";
            this.Text = "Change Scanning Mode";
            this.ResumeLayout(false);
        }
    }
}
