/*
 * Checks the start of the program. One test holds the single-instance name itself and runs a
 * second copy of the executable under mono, which must exit with 0 and write nothing to standard
 * error. The other checks that Main built every screen and that an unpaired device shows the
 * pairing prompt.
 */
using System;
using System.Diagnostics;
using System.IO;
using LorleTec.Obnevio.AccessControl.Scanner;
using Xunit;

namespace ScannerTests
{
    /// <summary>The start: one instance, the screens that Main creates, and pairing offered.</summary>
    public class ProgramTests
    {
        [Fact]
        public void ASecondStartExitsQuietlyWhileTheFirstHoldsTheName()
        {
            using (var first = new AppExecutionManager("ObneVioAccessControl"))
            {
                Assert.True(first.IsFirstInstance);

                var second = Process.Start(new ProcessStartInfo("mono", "LorleTec.Obnevio.AccessControl.Scanner.exe")
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    UseShellExecute = false,
                    RedirectStandardError = true
                });
                // A second copy that hangs instead of exiting fails here after 30 seconds.
                Assert.True(second.WaitForExit(30000));
                Assert.Equal(0, second.ExitCode);
                Assert.Equal("", second.StandardError.ReadToEnd());
            }
            // Once the first holder is disposed the name is free again, so a new manager is first.
            using (var next = new AppExecutionManager("ObneVioAccessControl"))
                Assert.True(next.IsFirstInstance);
        }

        [Fact]
        public void MainCreatesTheScreensAndOffersPairingOnAnUnpairedDevice()
        {
            using (new StandIn())
            using (var app = new ScannerApp())
            {
                Assert.NotNull(Program.infoForm);
                Assert.NotNull(Program.scanForm);
                Assert.NotNull(Program.configurationForm);
                Assert.NotNull(Program.scannablePerformancesForm);
                Assert.NotNull(Program.messageZoomForm);
                Assert.Equal("Pair", app.Text(Program.pairScannerForm, "Pair"));
                Assert.Equal("Enter the pairing password:", app.Text(Program.pairScannerForm, "ProvidePasswordMessage"));
                Assert.True(app.Ui(() => ScannerApp.Control<System.Windows.Forms.TextBox>(Program.pairScannerForm, "Password").Visible));
                Assert.False(app.Ui(() => Program.infoForm.Visible));
            }
        }
    }
}
