using System;
using System.Drawing;
using System.Windows.Forms;
using LorleTec.Obnevio.AccessControl.Scanner;
using Xunit;
using Data = LorleTec.Obnevio.AccessControl.Scanner.Data;

namespace ScannerTests
{
    /// <summary>The Scan screen: online through the service, offline on the synced data, Tornerel.</summary>
    public class ScanTests
    {
        [Fact]
        public void OnlineTheServiceDecidesAndTheResultShowsThenClears()
        {
            var server = new StandIn();
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.OpenScan();
                string ticket = server.Barcode("valid ticket");

                // ScanRead takes the reader's path, as a hardware read does, and returns only once
                // the barcode label shows this read and the barcode box has been emptied.
                Assert.Equal("Valid: Valid ticket", app.ScanRead(ticket));
                // The colour is read through Ui because the label belongs to the screens' thread.
                Assert.Equal(Color.FromArgb(72, 183, 68), app.Ui(() => ScannerApp.Control<Label>(Program.scanForm, "StatusText").ForeColor));
                // A valid result starts the clear timer at 5000 ms; the invalid result below
                // starts it at 15000 ms.
                Assert.True(app.Ui(() => ScannerApp.StatusClear().Enabled && ScannerApp.StatusClear().Interval == 5000));

                // The second scan of the same ticket is typed rather than read, and the service
                // answers that it was already scanned.
                Assert.Equal("Invalid: Ticket already scanned", app.ScanTyped(ticket));
                Assert.Equal("Barcode: #" + ticket, app.Text(Program.scanForm, "BarcodeLabel"));
                Assert.True(app.Ui(() => ScannerApp.StatusClear().Enabled && ScannerApp.StatusClear().Interval == 15000));
                // Waits for the clear timer's tick to empty the status text.
                ScannerApp.WaitFor(() => app.Text(Program.scanForm, "StatusText") == "");

                // A multi-day ticket, out through an exit scan and in again, is a re-entry.
                string multiDay = server.Barcode("multi-day");
                Assert.Equal("Valid: Valid ticket", app.ScanTyped(multiDay));
                ScannerManager.Mode = 2;
                app.ScanTyped(multiDay);
                // Mode goes back to 1 so the next scan counts as an entry after the exit.
                ScannerManager.Mode = 1;
                Assert.Equal("Re-entry: Valid re-entry", app.ScanTyped(multiDay));

                // The service stops answering before the ping notices: a lost connection.
                typeof(Info).GetField("connectionStateRunning", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
                // The pause lets the ping finish its last round after its loop flag is cleared, so
                // the scan, not the ping, is the first to meet the stopped service.
                System.Threading.Thread.Sleep(1500);
                server.Dispose();
                Assert.Equal("Error: Network Connection Lost. Switching to Offline Mode.", app.ScanTyped(server.Barcode("unlimited-scan")));
                // The failed online call leaves no scan in the local table.
                Assert.Empty(Data.Scans.Get());
            }
        }

        [Fact]
        public void OfflineTheTicketRulesRunOnTheSyncedDataAndTheNextSyncUploadsTheScans()
        {
            var server = new StandIn();
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.OpenScan();
                app.GoOffline(server);
                // The message every admitted offline scan shows.
                const string valid = "Valid: This device has unsynced pending scans. Cannot connect while there are pending scans.";
                // Without its own performance links the scanner still takes its events' tickets.
                Data.ScannerPerformances.Get().ForEach(o => Data.ScannerPerformance.DeleteByPerformanceId(o.PerformanceId));

                string ticket = server.Barcode("valid ticket");
                Assert.Equal(valid, app.ScanTyped(ticket));
                Assert.Equal("Invalid: Re-entry is not permitted.", app.ScanTyped(ticket));
                ScannerManager.AllowReentry = true;
                Assert.Equal(valid.Replace("Valid:", "Re-entry:"), app.ScanTyped(ticket));
                // Resetting the flag keeps later re-entry checks on the default rule.
                ScannerManager.AllowReentry = false;

                Assert.Equal("Invalid: Date and Time validity is invalid.", app.ScanTyped(server.Barcode("ticket, later")));
                Assert.Equal("Invalid: Performance Id is invalid.", app.ScanTyped(server.Barcode("ticket, performance not assigned")));

                string unlimitedScans = server.Barcode("unlimited-scan");
                // Each unlimited barcode is scanned twice; the second scan is still admitted.
                app.ScanTyped(unlimitedScans);
                Assert.Equal(valid, app.ScanTyped(unlimitedScans));
                string unlimitedBarcode = server.Barcode("unlimited barcode");
                app.ScanTyped(unlimitedBarcode);
                Assert.Equal(valid, app.ScanTyped(unlimitedBarcode));

                // A multi-day ticket admitted yesterday re-enters today, once.
                string multiDay = server.Barcode("multi-day");
                // A successful entry scan dated a day back makes today's first scan a re-entry.
                Data.Scan.Insert(new Data.Scan { Barcode = multiDay, Successful = true, UtcTime = DateTime.UtcNow.AddDays(-1), ScannerMode = 1, ScanType = 1, Message = "Yesterday" });
                Assert.Equal(valid.Replace("Valid:", "Re-entry:"), app.ScanTyped(multiDay));
                Assert.Equal("Invalid: This ticket has already been scanned!", app.ScanTyped(multiDay));

                // Eleven typed scans, refused ones included, plus the inserted row give 12.
                Assert.Equal(12, Data.Scans.Get().Count);

                server = new StandIn(fresh: false);
                ScannerApp.WaitFor(() => Data.Scanner.GetByScannerUid(ScannerManager.ScannerUid).Online);
                Program.infoForm.SyncData(false);
                Assert.Empty(Data.Scans.GetUnexportedObneVioScans());
                // Asking the service about the first ticket shows that the uploaded offline scan
                // reached it.
                Assert.Equal("Ticket already scanned", StandIn.Client().ValidateWithScannerMode(ScannerManager.ScannerUid, ticket, DateTime.Now, 1).Message);
            }
            server.Dispose();
        }

        [Fact]
        public void OfflineTheSettingsBlankAndUnreadableBarcodesDecide()
        {
            var server = new StandIn();
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.OpenScan();
                app.GoOffline(server);

                // A blank barcode is refused, with the reason on its own line.
                Assert.Equal("Invalid: This barcode is not valid for this device." + Environment.NewLine + "Blank barcode.", app.ScanTyped(""));
                Assert.Equal("Error: Barcode is not in the correct format. Ticket must be scanned online.", app.ScanTyped("ABCDEF"));

                string legacy = server.Barcode("legacy");
                Assert.Equal("Valid: This device has legacy offline scans. Cannot connect while there are pending scans.", app.ScanTyped(legacy));
                Assert.Equal("Invalid: Re-entry is not permitted.", app.ScanTyped(legacy));
                ScannerManager.AllowLegacyScans = false;
                // With legacy scans disallowed, the same legacy barcode is refused offline.
                Assert.Equal("Invalid: This device has legacy offline scans. Must be online to scan.", app.ScanTyped(legacy));

                ScannerManager.AllowOfflineScans = false;
                Assert.Equal("Invalid: This device has unsynced pending scans. Must be online to scan.", app.ScanTyped(server.Barcode("valid ticket")));
                // Five of the six typed scans are stored locally.
                Assert.Equal(5, Data.Scans.Get().Count);
            }
        }

        [Fact]
        public void TornerelBarcodesGoToTornerelOnlineAndAreStoredOffline()
        {
            var server = new StandIn();
            using (var app = new ScannerApp())
            {
                app.Pair();
                app.OpenScan();
                string tornerel = server.Barcode("Tornerel");

                // The online Tornerel answer carries an empty message.
                Assert.Equal("Valid: ", app.ScanTyped(tornerel));
                Assert.Equal("Invalid: Ticket already scanned", app.ScanTyped(tornerel));

                app.GoOffline(server);
                // Offline, the Tornerel barcode is not checked but stored as successful.
                Assert.Equal("Valid: Tornerel ticket stored offline.", app.ScanTyped("400012345685"));
                Data.Scan stored = Data.Scans.GetByBarcode("400012345685")[0];
                Assert.Equal(3, stored.BarcodeTypeId);
                Assert.True(stored.Successful);
            }
        }
    }
}
