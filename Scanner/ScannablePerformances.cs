/*
 * Shows a screen listing the performances whose scan window contains the current time, each as two
 * list rows: its code, then its local start–end range. The constructor builds the controls, sets
 * the localized heading, and fills the list. UpdateScannerDisplay can be called from any thread
 * and runs the refresh on the UI thread. The Back button brings the shared configuration form
 * forward without closing this one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LorleTec.Obnevio.AccessControl.Scanner.Data;

namespace LorleTec.Obnevio.AccessControl.Scanner
{

    public class ScannablePerformances : Form
    {

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.ListBox SynchronizedPerformances;
        private System.Windows.Forms.Label Performances;
        private System.Windows.Forms.Button PerformancesBack;

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent() {
            this.SynchronizedPerformances = new ListBox();
            this.Performances = new Label();
            this.PerformancesBack = new Button();
            this.SuspendLayout();
            // 
            // SynchronizedPerformances
            // 
            this.SynchronizedPerformances.Font = new Font("Tahoma", 8F, FontStyle.Regular);
            this.SynchronizedPerformances.Location = new Point(3, 25);
            this.SynchronizedPerformances.Name = "SynchronizedPerformances";
            this.SynchronizedPerformances.Size = new Size(234, 223);
            this.SynchronizedPerformances.TabIndex = 18;
            // 
            // Performances
            // 
            this.Performances.Location = new Point(3, 0);
            this.Performances.Name = "Performances";
            this.Performances.Size = new Size(234, 20);
            this.Performances.Text = "Performances:";
            // 
            // PerformancesBack
            // 
            this.PerformancesBack.Location = new Point(63, 266);
            this.PerformancesBack.Name = "PerformancesBack";
            this.PerformancesBack.Size = new Size(115, 40);
            this.PerformancesBack.TabIndex = 22;
            this.PerformancesBack.Text = "Back";
            this.PerformancesBack.Click += new EventHandler(this.PerformancesBack_Click);
            // 
            // ScannablePerformances
            // 
            this.AutoScaleDimensions = new SizeF(96, 96);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 320);
            this.Controls.Add(this.PerformancesBack);
            this.Controls.Add(this.SynchronizedPerformances);
            this.Controls.Add(this.Performances);
            this.Location = new Point(0, 0);
            this.Name = "ScannablePerformances";
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);

        }

        public ScannablePerformances() {
            InitializeComponent();
            // Must run after InitializeComponent, because it writes to the label and list box that
            // InitializeComponent creates.
            Initialize();
        }

        private void Initialize() {
            LoadResources();
            RefreshScannablePerformances();
        }

        private void LoadResources() {
            Performances.Text = string.Format("{0}:", ResourceManager.Text.GetString("Performances"));
        }

        public class SynchronizedPerformance {
            public string Name { get; set; }
        }

        private void RefreshScannablePerformances() {
            // Both ends are inclusive, so a performance whose ScanEnd equals now still appears;
            // DateTime.Now is read anew for each comparison.
            IEnumerable<Performance> performances = 
                Data.Performances.GetScannablePerformances().Where(performance => performance.ScanStart <= DateTime.Now && performance.ScanEnd >= DateTime.Now);

            IList<SynchronizedPerformance> synchronized = new List<SynchronizedPerformance>();
            // Adds two rows per performance, for example "A1" and then "<start date time> - <end
            // date time>", formatted with the current culture.
            performances.ForEach(p => {
                var LocalScanStart = p.ScanStart.ToShortDateString() + " " + p.ScanStart.ToShortTimeString();
                var LocalScanEnd = p.ScanEnd.ToShortDateString() + " " + p.ScanEnd.ToShortTimeString();
                synchronized.Add(new SynchronizedPerformance { Name = p.Code });
                synchronized.Add(new SynchronizedPerformance { Name = LocalScanStart + " - " + LocalScanEnd });
            });

            SynchronizedPerformances.DataSource = synchronized;
            // Each row displays its Name property.
            SynchronizedPerformances.DisplayMember = "Name";
            // Clears the selection that data binding would otherwise set on the first row.
            SynchronizedPerformances.SelectedIndex = -1;
        }

        private delegate void MethodInvoker();

        public void UpdateScannerDisplay() {
            if (InvokeRequired) {
                // Invoke blocks the calling thread until the refresh has finished on the UI
                // thread.
                Invoke(new ScannablePerformances.MethodInvoker(() => RefreshScannablePerformances()));
            }
            else {
                RefreshScannablePerformances();
            }
        }

        private void PerformancesBack_Click(object sender, EventArgs e) {
            Program.configurationForm.Show();
            Program.configurationForm.ShowLogin(false);
            Program.configurationForm.BringToFront();
        }
    }
}
