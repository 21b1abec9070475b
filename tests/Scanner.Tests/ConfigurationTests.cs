/*
 * Drives the Configuration screen of the running scanner program through a ScannerApp while a
 * StandIn is alive. Each test pairs, logs in, types into and clicks controls found by name, and
 * answers the dialogs that follow with Answer, whose returned text it compares. It then checks
 * which forms and controls are visible, the state in ScannerManager and the rows in the local Data
 * tables. The UI is only touched through app.Ui, and work that ends after a click returns is
 * awaited with ScannerApp.WaitFor. The export test builds its StandIn outside the using block so
 * it can start a second one, with fresh: false, partway through.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LorleTec.Obnevio.AccessControl.Scanner;
using Xunit;
using Data = LorleTec.Obnevio.AccessControl.Scanner.Data;

namespace ScannerTests
{
    /// <summary>The Configuration screen, behind the configuration password.</summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// Runs on the UI thread through app.Ui and is true only when both the form and the control
        /// of that name on it are visible.
        /// </summary>
        private static bool Shows(ScannerApp app, Form form, string field)
        {
            return app.Ui(() => form.Visible && ScannerApp.Control<Control>(form, field).Visible);
        }

        [Fact]
        public void TheConfigurationPasswordOpensTheConfigPanelAndAWrongOneIsRefused()
        {
            using (new StandIn())
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.LogIn("0000");
                app.Click(Program.configurationForm, "Continue");
                // The wrong password brings an OK-only message, and the Login control stays
                // visible, so the panel has not opened.
                Assert.Equal("Invalid password.", app.Answer(DialogResult.OK));
                Assert.True(Shows(app, Program.configurationForm, "Login"));

                app.Type(Program.configurationForm, "AdminPassword", "4321");
                app.Click(Program.configurationForm, "Continue");
                // The panel switches after the click has returned, so the test waits for Login to
                // hide before it looks for Unpair.
                ScannerApp.WaitFor(() => !Shows(app, Program.configurationForm, "Login"));
                Assert.True(Shows(app, Program.configurationForm, "Unpair"));
            }
        }

        [Fact]
        public void ChangingTheScanningModeAsksThenSavesItAndTheNextScansCarryIt()
        {
            var server = new StandIn();
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.LogIn("4321");
                app.Click(Program.configurationForm, "ChangeScanningMode");
                // Answering No to the EXIT prompt leaves the mode at 1.
                Assert.Equal("EXIT", app.Answer(DialogResult.No));
                Assert.Equal(1, ScannerManager.Mode);

                app.Type(Program.configurationForm, "AdminPassword", "4321");
                app.Click(Program.configurationForm, "ChangeScanningMode");
                Assert.Equal("EXIT", app.Answer(DialogResult.Yes));
                // Yes moves to the scan screen, and the new mode 2 must then be in ScannerManager
                // and also in the stored Scanner row for this ScannerUid.
                ScannerApp.WaitFor(() => app.Ui(() => Program.scanForm.Visible));
                Assert.Equal(2, ScannerManager.Mode);
                Assert.Equal(2, Data.Scanner.GetByScannerUid(ScannerManager.ScannerUid).Mode);

                // A scan made while offline is read back from the local Scans table, so its
                // ScannerMode shows the mode that was in force.
                app.GoOffline(server);
                string ticket = server.Barcode("valid ticket");
                app.ScanTyped(ticket);
                Assert.Equal(2, Data.Scans.GetByBarcode(ticket)[0].ScannerMode);
            }
        }

        [Fact]
        public void ScannablePerformancesListsThoseWhoseScanWindowHoldsNow()
        {
            using (new StandIn())
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.LogIn("4321");
                app.Click(Program.configurationForm, "Continue");
                app.Click(Program.configurationForm, "ViewScannablePerformances");
                ScannerApp.WaitFor(() => app.Ui(() => Program.scannablePerformancesForm.Visible));

                string[] rows = app.Ui(() => ScannerApp.Control<ListBox>(Program.scannablePerformancesForm, "SynchronizedPerformances").Items
                    .Cast<ScannablePerformances.SynchronizedPerformance>().Select(p => p.Name).ToArray());
                // Only rows at even indexes are checked by name, for example 0, 2 and 4 of the
                // six. The OrderBy sorts SC1 first, HF3 second and any other name last, so those
                // three rows must be SC1, HF3 and HFS in whatever order the list holds them.
                Assert.Equal(new[] { "SC1", "HF3", "HFS" }, rows.Where((r, i) => i % 2 == 0).OrderBy(c => c == "SC1" ? 0 : c == "HF3" ? 1 : 2));
                Assert.Equal(6, rows.Length);

                app.Click(Program.scannablePerformancesForm, "PerformancesBack");
                // Back returns to the Configuration panel, which the visible Unpair button shows.
                ScannerApp.WaitFor(() => Shows(app, Program.configurationForm, "Unpair"));
            }
        }

        [Fact]
        public void ExportSendsTheStoredTornerelScansAndReportsHowMany()
        {
            var server = new StandIn();
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.OpenScan();
                app.GoOffline(server);
                app.ScanTyped("400012345678");
                app.ScanTyped("400012345685");
                // The two typed scans are now stored. A second StandIn is started with fresh:
                // false, and the test waits until the scan screen reads Online before it exports.
                server = new StandIn(fresh: false);
                ScannerApp.WaitFor(() => app.Text(Program.scanForm, "ConnStatusText") == "Online");

                app.Click(Program.scanForm, "Back");
                ScannerApp.WaitFor(() => app.Ui(() => Program.configurationForm.Visible));
                app.Type(Program.configurationForm, "AdminPassword", "4321");
                app.Click(Program.configurationForm, "Continue");
                app.Click(Program.configurationForm, "ExportTornerelOfflineScans");

                // The expected text is written with \r\n and then turned into Environment.NewLine,
                // so it matches on a platform whose line break is "\n".
                Assert.Equal("There are 2 offline Tornerel scans to export.\r\n\r\nExport now?".Replace("\r\n", System.Environment.NewLine), app.Answer(DialogResult.Yes));
                Assert.Equal("2 scans exported.", app.Answer(DialogResult.OK));
                Assert.Equal(0, Data.Scans.GetTornerelOfflineScanCount());
            }
            // The second StandIn is disposed only after the app has closed.
            server.Dispose();
        }

        [Fact]
        public void UnpairClearsTheLocalDataAndTheScannerCanPairAgain()
        {
            using (new StandIn())
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.LogIn("4321");
                app.Click(Program.configurationForm, "Continue");
                // Click returns an IAsyncResult, so the wait below can cover the whole Unpair
                // handler and not just the dialog it opens.
                IAsyncResult unpair = app.Click(Program.configurationForm, "Unpair");

                Assert.Equal("Are you sure you want to unpair this scanner?", app.Answer(DialogResult.Yes));
                // Unpair can take a while, so this wait is given 40000 instead of the default.
                ScannerApp.WaitFor(() => unpair.IsCompleted && app.Ui(() => Program.pairScannerForm.Visible), 40000);
                Assert.Equal(0, Data.Scanners.GetCount());
                Assert.Equal(0, Data.BarcodeScrambleKeyMatrices.GetCount());
                Assert.Empty(Data.Performances.Get());
                // Unpairing empties the scanners, matrices and performances, and the stored
                // settings then read connectToDev as true.
                Assert.True(Data.ServiceSettings.Get().connectToDev);

                // With no scanner stored, Change Scanning Mode behind the password changes nothing.
                app.Click(Program.configurationForm, "Back");
                app.Type(Program.configurationForm, "AdminPassword", "4321");
                app.Ui(() => ScannerApp.Control<Button>(Program.configurationForm, "ChangeScanningMode").PerformClick());
                Assert.False(app.IsShowingDialog());

                // Pairing again after the unpair stores exactly one scanner.
                app.Pair();
                Assert.Equal(1, Data.Scanners.GetCount());

                // Unpair ends the ping thread; Quit from the Configuration screen left behind
                // PairScanner still ends the program.
                app.LogIn("4321");
                app.Click(Program.configurationForm, "Continue");
                unpair = app.Click(Program.configurationForm, "Unpair");
                app.Answer(DialogResult.Yes);
                ScannerApp.WaitFor(() => unpair.IsCompleted && app.Ui(() => Program.pairScannerForm.Visible), 40000);
                app.Click(Program.configurationForm, "Quit");
                Assert.Equal("Are you sure you want to quit?", app.Answer(DialogResult.Yes));
                Assert.True(app.WaitForMainToEnd());
            }
        }

        [Fact]
        public void QuitFromConfigurationClosesTheScreensAndReleasesTheReader()
        {
            using (new StandIn())
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.OpenScan();
                app.Click(Program.scanForm, "Back");
                ScannerApp.WaitFor(() => app.Ui(() => Program.configurationForm.Visible));
                app.Type(Program.configurationForm, "AdminPassword", "4321");
                app.Click(Program.configurationForm, "Continue");
                // The scan form is kept before Quit so it can still be checked after the program
                // has ended.
                Scan scan = Program.scanForm;
                app.Click(Program.configurationForm, "Quit");

                Assert.Equal("Are you sure you want to quit?", app.Answer(DialogResult.Yes));
                Assert.True(app.WaitForMainToEnd());
                Assert.True(scan.IsDisposed);
                // The private instance field barcodeReader is read by reflection, and null there
                // means the form has let go of the reader.
                Assert.Null(typeof(Scan).GetField("barcodeReader", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(scan));
            }
        }

        [Fact]
        public void QuitFromPairScannerEndsTheProgram()
        {
            using (new StandIn())
            using (var app = new ScannerApp())
            {
                // Quit works straight from the pairing screen, with no pairing or password first.
                app.Click(Program.pairScannerForm, "Quit");

                Assert.Equal("Are you sure you want to quit?", app.Answer(DialogResult.Yes));
                Assert.True(app.WaitForMainToEnd());
            }
        }

        [Fact]
        public void ViewScannerInfoShowsInfoWithItsBackButton()
        {
            using (new StandIn())
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.LogIn("4321");
                app.Click(Program.configurationForm, "ViewScannerInfo");

                // Opened from Configuration, the info screen labels its Configuration button Back
                // and hides ScanTickets.
                ScannerApp.WaitFor(() => app.Text(Program.infoForm, "Configuration") == "Back");
                Assert.False(Shows(app, Program.infoForm, "ScanTickets"));
            }
        }
    }
}
