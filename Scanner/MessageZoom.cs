/*
 * A full-screen label that takes its text from the Scan form on every activation, so one hidden
 * instance can show the current message each time.
 */
using System;
using System.Windows.Forms;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Shows the Scan screen's message in large type. A tap closes it; the form is hidden for
    /// reuse and the Scan screen's status clear timer runs again.
    /// </summary>
    public class MessageZoom : Form
    {
        private System.Windows.Forms.Label Message;

        public MessageZoom()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Message = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Message
            // 
            this.Message.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Message.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            this.Message.Name = "Message";
            this.Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Message.Click += new System.EventHandler(this.Message_Click);
            // 
            // MessageZoom
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.Message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MessageZoom";
            this.Text = "Message";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.MessageZoom_Activated);
            this.ResumeLayout(false);
        }

        private void MessageZoom_Activated(object sender, EventArgs e)
        {
            this.Message.Text = Program.scanForm.GetMessage();
        }

        private void Message_Click(object sender, EventArgs e)
        {
            this.Hide();
            // Both handlers go through Program.scanForm, so it must be set before this form is
            // shown.
            Program.scanForm.StatusClearWork();
        }
    }
}
