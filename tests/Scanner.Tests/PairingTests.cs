/*
 * Runs the scanner program against a StandIn to check pairing with a password and what the first
 * sync stores. It also checks the Online and Offline label on the info and scan screens, the
 * upload of stored scans, and the offer of a newer client version. Each test opens a ScannerApp,
 * works named controls through Ui, Type and Click, and then checks the screens, ScannerManager and
 * the local Data tables. StandIn.Client() is used to ask the server side directly.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using LorleTec.Obnevio.AccessControl.Scanner;
using Xunit;
using Data = LorleTec.Obnevio.AccessControl.Scanner.Data;
using SSR = LorleTec.Obnevio.AccessControl.Scanner.ScannerService;

namespace ScannerTests
{
    /// <summary>Pairing, the first and the periodic sync, the online state and the update check.</summary>
    public class PairingTests
    {
        [Fact]
        public void PairingOnTheTestSiteStoresTheScannerAndItsDataAndShowsInfo()
        {
            using (new StandIn())
            using (var app = new ScannerApp())
            {
                // Choosing DevConnect before pairing is what the stored connectToDev flag, checked
                // below, reflects.
                app.Ui(() => ScannerApp.Control<RadioButton>(Program.pairScannerForm, "DevConnect").Checked = true);
                app.Type(Program.pairScannerForm, "Password", "1234");
                app.Click(Program.pairScannerForm, "Pair");

                Assert.Equal("The scanner was paired successfully.", app.Answer(DialogResult.OK));
                ScannerApp.WaitFor(() => app.Ui(() => Program.infoForm.Visible));
                Assert.True(Data.ServiceSettings.Get().connectToDev);
                Assert.Equal(1, Data.Scanners.GetCount());
                Assert.Equal(100, Data.BarcodeScrambleKeyMatrices.GetCount());
                Assert.NotNull(Data.Performance.GetByPerformanceId(1001));
                // The info screen shows the machine's host name as the scanner name, and the
                // ScannerUid in Guid "N" form, 32 hex digits without hyphens.
                Assert.Equal(Dns.GetHostName(), app.Text(Program.infoForm, "ScannerName"));
                Assert.Equal("Test Ticket System", app.Text(Program.infoForm, "TicketSystemName"));
                Assert.Equal(ScannerManager.ScannerUid.ToString("N"), app.Text(Program.infoForm, "ScannerUid"));

                // The stand-in's latest version is this one, so no update is offered.
                Thread.Sleep(2000);
                // No dialog appearing is not something that can be waited for, so the sleep above
                // first gives the update check two seconds.
                Assert.False(app.IsShowingDialog());
            }
        }

        [Fact]
        public void AWrongPasswordShowsItsMessageAndStoresNothing()
        {
            using (new StandIn())
            using (var app = new ScannerApp())
            {
                app.Type(Program.pairScannerForm, "Password", "4321");
                app.Click(Program.pairScannerForm, "Pair");

                // A refused pairing password shows up in the ResponseMessage label and not in a
                // dialog; nothing is stored and the info screen stays hidden.
                ScannerApp.WaitFor(() => app.Text(Program.pairScannerForm, "ResponseMessage") == "Could not validate password.");
                Assert.Equal(0, Data.Scanners.GetCount());
                Assert.False(app.Ui(() => Program.infoForm.Visible));
            }
        }

        [Fact]
        public void TheOnlineStateOnInfoAndScanFollowsThePing()
        {
            // The StandIn lives outside the using block so it can be disposed and replaced while
            // the app runs.
            var server = new StandIn();
            using (var app = new ScannerApp())
            {
                app.Pair();
                ScannerApp.WaitFor(() => app.Text(Program.infoForm, "StatusText") == "Online");

                // With the StandIn disposed, both screens must switch to Offline, and with a new
                // one, started with fresh: false, back to Online.
                server.Dispose();
                ScannerApp.WaitFor(() => app.Text(Program.infoForm, "StatusText") == "Offline");
                Assert.Equal("Offline", app.Text(Program.scanForm, "ConnStatusText"));

                server = new StandIn(fresh: false);
                ScannerApp.WaitFor(() => app.Text(Program.infoForm, "StatusText") == "Online");
                Assert.Equal("Online", app.Text(Program.scanForm, "ConnStatusText"));
            }
            server.Dispose();
        }

        [Fact]
        public void TheSyncUploadsUnexportedScansThenMarksOrDeletesThem()
        {
            using (var server = new StandIn())
            using (var app = new ScannerApp())
            {
                app.Pair();
                // The wait for ServiceManager.Syncing to turn false keeps the first sync from
                // running while the two scans below are added.
                ScannerApp.WaitFor(() => !ServiceManager.Syncing);
                string ticket = server.Barcode("valid ticket");
                string unlimited = server.Barcode("unlimited barcode");
                foreach (var scan in new[] { new Data.Scan { Barcode = ticket, BarcodeTypeId = 0 }, new Data.Scan { Barcode = unlimited, BarcodeTypeId = 1 } })
                {
                    scan.Successful = true;
                    scan.Message = "Offline";
                    scan.UtcTime = DateTime.UtcNow;
                    scan.ScannerMode = 1;
                    scan.ScanType = 1;
                    Data.Scan.Insert(scan);
                }

                Program.infoForm.SyncData(false);

                // The type 0 ticket stays in the table, marked Exported, while the type 1 scan is
                // removed. The server then refusing the ticket as already scanned shows the upload
                // reached it.
                Assert.True(Data.Scans.GetByBarcode(ticket)[0].Exported);
                Assert.Empty(Data.Scans.GetByBarcode(unlimited));
                Assert.Empty(Data.Scans.GetUnexportedObneVioScans());
                SSR.ValidateResult again = StandIn.Client().ValidateWithScannerMode(ScannerManager.ScannerUid, ticket, DateTime.Now, 1);
                Assert.False(again.Successful);
                Assert.Equal("Ticket already scanned", again.Message);
            }
        }

        [Fact]
        public void TheUpdateCheckAsksWhenTheServerHasANewerVersion()
        {
            string data = Path.Combine(Path.GetTempPath(), "scanner-newer-version.xml");
            File.WriteAllText(data, File.ReadAllText(Path.Combine(StandIn.Folder, "data.xml"))
                .Replace("<LatestClientVersion>1.0.0.0</LatestClientVersion>", "<LatestClientVersion>9.0.0.0</LatestClientVersion>"));
            // Where Info writes the package: \TEMP\<this version>.cab.
            string cab = Path.Combine("\\TEMP", typeof(Program).Assembly.GetName().Version + ".cab");
            // Deleting the package first means the byte comparison below can only pass with a file
            // written during this test.
            File.Delete(cab);
            using (new StandIn(dataFile: data))
            using (var app = new ScannerApp())
            {
                app.Pair();

                Assert.Equal("Device update needs to be installed.", app.Answer(DialogResult.Yes));
                Assert.Equal("Device must be restarted after update.", app.Answer(DialogResult.OK));
                // The written package must match update.cab byte for byte.
                Assert.Equal(File.ReadAllBytes(Path.Combine(StandIn.Folder, "update.cab")), File.ReadAllBytes(cab));
            }
        }
    }
}
