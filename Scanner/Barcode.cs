using System;
using System.Linq;
using LorleTec.Obnevio.AccessControl.Scanner.Data;

namespace LorleTec.Obnevio.AccessControl.Scanner
{
    /// <summary>
    /// Decodes barcodes scrambled by one ticket vendor, using key matrices chosen by the last digit
    /// of the barcode.
    /// </summary>
    public static class Barcode
    {
        /// <summary>
        /// Stored as Scans.BarcodeTypeId; only 0 to 2 are uploaded by the sync, and 3 is exported
        /// to Tornerel.
        /// </summary>
        public enum BarcodeType
        {
            Ticket = 0,
            Unlimited = 1,
            GenericCode = 2,
            Tornerel = 3,
            LegacyAccessControl = 4
        }

        /// <summary>
        /// A barcode listed in UnlimitedBarcodes is Unlimited. Otherwise 22 characters make a
        /// scrambled ticket, 14 a legacy ticket, any other run of digits a Tornerel barcode, and
        /// anything else a generic code.
        /// </summary>
        public static BarcodeType getBarcodeTypeByBarcode(string barcode)
        {
            if (UnlimitedBarcodes.Get().Exists(u => u.Barcode == barcode))
            {
                return BarcodeType.Unlimited;
            }

            switch (barcode.Length)
            {
                case 22:
                    return BarcodeType.Ticket;
                case 14:
                    return BarcodeType.LegacyAccessControl;
                case 0:
                    return BarcodeType.GenericCode;
                default:
                    return barcode.All(char.IsDigit) ? BarcodeType.Tornerel : BarcodeType.GenericCode;
            }
        }

        /// <summary>
        /// The performance id is the four characters at index 3 to 6 of the descrambled barcode;
        /// a barcode that is not a scrambled ticket throws FormatException.
        /// </summary>
        public static int getPerformanceByBarcode(string barcode)
        {
            return Convert.ToInt32(DescrambleSkiDataBarcode(barcode).Substring(3, 4));
        }

        /// <summary>
        /// This method is used to Descramble ScanData of Ski Barcode
        /// </summary>
        /// <param name="barcode">The Barcode data as string</param>
        /// <returns>Descrambled Barcode data</returns>
        public static string DescrambleSkiDataBarcode(string barcode)
        {
            // The barcode does not match the expected length
            if (barcode.Length != 22)
            {
                // Only 22-character input is accepted; the message carries the actual length to
                // help diagnose scanner misreads.
                throw new FormatException(barcode.Length.ToString());
            }

            // Everything is valid - continue on
            try
            {
                // Skips the two leading characters and drops the trailing matrix digit, so 22
                // characters yield a 19-character section (positions 2 to 20).
                string scrambledSection = barcode.Substring(2, barcode.Length - 3);
                // The last character picks the key matrix; a non-digit raises FormatException.
                int matrixId = int.Parse(barcode.Substring(barcode.Length - 1, 1));

                // Create a character array that would satisfy the full-sized String
                char[] unscrambledBarcode = new string(' ', scrambledSection.Length).ToCharArray();

                // Get a list of conversion characters
                BarcodeScrambleKeyMatrices keyMatrixEntries = BarcodeScrambleKeyMatrices.GetByMatrixId(matrixId);

                // Loop through these conversion characters and update
                // our character array
                keyMatrixEntries.ForEach(barcodeScrambleKeyMatrice =>
                {
                    // Every matrix entry is tried against every position, so a later entry
                    // overwrites an earlier match at the same position; positions matched by no
                    // entry stay as spaces.
                    for (int i = 0; i < scrambledSection.Length; i++)
                    {
                        // Search and Replace are converted with ToString and only their first
                        // character is used, so a multi-digit value maps by its leading digit
                        // alone.
                        char barcodeScrambleKeyMatriceSearchChar = barcodeScrambleKeyMatrice.Search.ToString()[0];
                        char barcodeScrambleKeyMatriceReplace = barcodeScrambleKeyMatrice.Replace.ToString()[0];

                        // The scrambled text holds the Replace character; it is turned back into
                        // the Search character in the output.
                        if (scrambledSection[i] == barcodeScrambleKeyMatriceReplace)
                        {
                            unscrambledBarcode[i] = barcodeScrambleKeyMatriceSearchChar;
                        }
                    }
                });

                // Output length always equals the scrambled section, 19 characters for a valid
                // barcode.
                return new string(unscrambledBarcode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
