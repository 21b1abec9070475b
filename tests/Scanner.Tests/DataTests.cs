/*
 * Checks the local-database queries behind offline validation by inserting rows through the Data
 * classes and reading them back with the query under test. xUnit creates a new DataTests for every
 * test, so the cleanup in the constructor runs before each one; tables other than the four it
 * names keep their rows.
 */
using System;
using System.Data.SqlServerCe;
using Xunit;
using Barcode = LorleTec.Obnevio.AccessControl.Scanner.Barcode;
using Data = LorleTec.Obnevio.AccessControl.Scanner.Data;

// The tests share one database file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScannerTests
{
    /// <summary>The local-database rules that offline scan validation rests on.</summary>
    public class DataTests
    {
        // Each test starts from empty tables.
        public DataTests()
        {
            var connection = new SqlCeConnection(Data.ObjectsBase<Data.Scan>.ConnectionString);
            connection.Open();
            // Close sits in finally, so a DELETE that throws still leaves the connection closed.
            try
            {
                foreach (string table in new[] { "Scans", "UnlimitedBarcodes", "Performances", "BarcodeScrambleKeyMatrices" })
                    new SqlCeCommand("DELETE FROM " + table, connection).ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sets the fields the tests vary and fixes ScannerMode and ScanType at 1; barcodeTypeId
        /// defaults to 0 and message to null.
        /// </summary>
        private static Data.Scan AddScan(string barcode, bool successful, DateTime utcTime, int barcodeTypeId = 0, string message = null)
        {
            return Data.Scan.Insert(new Data.Scan { Barcode = barcode, Successful = successful, Message = message, UtcTime = utcTime, BarcodeTypeId = barcodeTypeId, ScannerMode = 1, ScanType = 1 });
        }

        [Fact]
        public void GetByBarcodeSuccessful_ReturnsTheNewestScanWithThatOutcome()
        {
            var t = new DateTime(2024, 5, 1, 18, 0, 0, DateTimeKind.Utc);
            AddScan("0012345678", true, t.AddMinutes(30), message: "newest");
            AddScan("0012345678", true, t, message: "older");
            AddScan("0012345678", false, t.AddHours(1), message: "rejected");
            AddScan("12345678", true, t.AddHours(2), message: "other barcode");

            // Of the four rows, the query must take the 18:30 success over the 18:00 one. It must
            // pass over the 19:00 rejection even though that row is newer, and also the 20:00 row,
            // whose barcode lacks the leading zeros. "0099" has no rows at all and gives null.
            Data.Scan found = Data.Scan.GetByBarcodeSuccessful("0012345678", true);

            Assert.Equal("newest", found.Message);
            Assert.Equal(t.AddMinutes(30), found.UtcTime);
            Assert.Null(Data.Scan.GetByBarcodeSuccessful("0099", true));
        }

        [Fact]
        public void GetByBarcodeSuccessful_FindsNoneForAnUnlimitedBarcode()
        {
            Data.UnlimitedBarcode.Insert(new Data.UnlimitedBarcode { OrderLineItemId = 9000000001L, Barcode = "0550001112223334445556" });
            AddScan("0550001112223334445556", true, DateTime.UtcNow);

            // Once the barcode is listed in UnlimitedBarcodes, even a successful scan of it is not
            // returned.
            Assert.Null(Data.Scan.GetByBarcodeSuccessful("0550001112223334445556", true));
        }

        [Fact]
        public void GetByPerformanceId_MatchesTheIdOrItsLastFourDigits()
        {
            Data.Performance.Insert(new Data.Performance { PerformanceId = 1234567, EventId = 1, Name = "Evening" });
            Data.Performance.Insert(new Data.Performance { PerformanceId = 12, EventId = 1, Name = "Short id" });

            Assert.Equal(1234567, Data.Performance.GetByPerformanceId(1234567).PerformanceId);
            // 4567 finds 1234567 by its last four digits, and 12 finds itself. 2 finds nothing,
            // although 12 ends in 2, and 4568 matches no row.
            Assert.Equal(1234567, Data.Performance.GetByPerformanceId(4567).PerformanceId);
            Assert.Equal(12, Data.Performance.GetByPerformanceId(12).PerformanceId);
            Assert.Null(Data.Performance.GetByPerformanceId(2));
            Assert.Null(Data.Performance.GetByPerformanceId(4568));
        }

        [Fact]
        public void GetUnexportedObneVioScans_TakesUnexportedScansOfTypes0To2Only()
        {
            for (int type = 0; type <= 3; type++)
                AddScan("type" + type, true, DateTime.UtcNow, type);
            // The row is read back by its barcode before Update, so Update receives the stored row
            // and not the object that was inserted.
            Data.Scan exported = Data.Scans.GetByBarcode(AddScan("exported", true, DateTime.UtcNow, 1).Barcode)[0];
            exported.Exported = true;
            Data.Scan.Update(exported);

            var barcodes = Data.Scans.GetUnexportedObneVioScans().ConvertAll(s => s.Barcode);
            // Sorted with an ordinal comparison so that the test does not depend on the order the
            // query returns.
            barcodes.Sort(StringComparer.Ordinal);

            Assert.Equal(new[] { "type0", "type1", "type2" }, barcodes);
        }

        [Fact]
        public void DescrambleSkiDataBarcode_UndoesTheMatrixNamedByTheLastCharacter()
        {
            // Matrix 7 turns digit d into (d + 3) % 10; matrix 8, not named by the barcode, keeps it.
            for (int d = 0; d < 10; d++)
            {
                Data.BarcodeScrambleKeyMatrice.Insert(new Data.BarcodeScrambleKeyMatrice { BarcodeScrambleKeyMatrixId = 70 + d, MatrixId = 7, Search = d, Replace = (d + 3) % 10 });
                Data.BarcodeScrambleKeyMatrice.Insert(new Data.BarcodeScrambleKeyMatrice { BarcodeScrambleKeyMatrixId = 80 + d, MatrixId = 8, Search = d, Replace = d });
            }
            const string plain = "0491234567890123456";
            string scrambled = "99";
            foreach (char c in plain)
                scrambled += (char)('0' + (c - '0' + 3) % 10);
            scrambled += "7";

            Assert.Equal(22, scrambled.Length);
            // Each digit is raised by 3, so '0' becomes '3' and '9' becomes '2', between the
            // prefix "99" and the suffix "7": 2 + 19 + 1 = 22 characters. The result must equal
            // plain, so the prefix and the suffix are dropped and matrix 8 is not used.
            Assert.Equal(plain, Barcode.DescrambleSkiDataBarcode(scrambled));
        }
    }
}
