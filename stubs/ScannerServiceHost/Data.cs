// Stand-in for the ticketing system's ScannerService SOAP server and the Tornerel HTTP service:
// the shape of its data file (data.xml beside the exe) and the barcode rule it shares with the client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ScannerServiceHost
{
    [XmlRoot("ServiceData")]
    public class DataFile
    {
        public Guid SystemUid;
        public string PairingPassword;
        public string LatestClientVersion;
        public string UpdatePackage;
        public DataSettings Settings = new DataSettings();
        [XmlArrayItem("Event")] public List<DataEvent> Events = new List<DataEvent>();
        [XmlArrayItem("Performance")] public List<DataPerformance> Performances = new List<DataPerformance>();
        [XmlArrayItem("Gate")] public List<DataGate> Gates = new List<DataGate>();
        // Every paired scanner gets this gate and these event and performance links.
        public int ScannerGateId;
        [XmlArrayItem("EventId")] public List<int> ScannerEvents = new List<int>();
        [XmlArrayItem("PerformanceId")] public List<int> ScannerPerformances = new List<int>();
        [XmlArrayItem("Barcode")] public List<DataUnlimitedBarcode> UnlimitedBarcodes = new List<DataUnlimitedBarcode>();
        [XmlArrayItem("Matrix")] public List<DataMatrix> ScrambleKeyMatrices = new List<DataMatrix>();
        [XmlArrayItem("Barcode")] public List<string> TornerelBarcodes = new List<string>();

        public static DataFile Load(string path)
        {
            DataFile data;
            using (var stream = File.OpenRead(path))
                data = (DataFile)new XmlSerializer(typeof(DataFile)).Deserialize(stream);
            foreach (var m in data.ScrambleKeyMatrices)
            {
                string s = m.Replace == null ? "" : m.Replace.Trim();
                if (m.Id < 0 || m.Id > 9 || s.Length != 10 || s.Any(c => c < '0' || c > '9') || s.Distinct().Count() != 10)
                    throw new InvalidDataException("Matrix " + m.Id + " must be a permutation of the digits 0-9, got '" + m.Replace + "'");
                m.Replace = s;
            }
            return data;
        }
    }

    public class DataSettings
    {
        public string TicketSystemName;
        public int SwacScanBufferStartMinutes;
        public int SwacScanBufferEndMinutes;
        public bool AllowLegacyScans;
        public bool AllowOfflineScans;
        public bool AllowReentry;
        public bool AllScannersScanAll;
        public string ScannerConfigPassword;
    }

    public class DataEvent
    {
        [XmlAttribute] public int Id;
        [XmlAttribute] public string Name;
        // A deleted item goes to the client in the Deleted* list of a sync instead.
        [XmlAttribute] public bool Deleted;
    }

    public class DataPerformance
    {
        [XmlAttribute] public int Id;
        [XmlAttribute] public int EventId;
        [XmlAttribute] public string Name;
        [XmlAttribute] public string Code;
        // Minutes from the moment the server starts.
        [XmlAttribute] public int StartMinutes;
        [XmlAttribute] public int EndMinutes;
        [XmlAttribute] public bool AllowMultiDayScans;
        [XmlAttribute] public bool AllowUnlimitedScans;
        [XmlAttribute] public bool Deleted;
    }

    public class DataGate
    {
        [XmlAttribute] public int Id;
        [XmlAttribute] public string Name;
        [XmlAttribute] public bool Deleted;
    }

    public class DataUnlimitedBarcode
    {
        [XmlAttribute] public long OrderLineItemId;
        [XmlAttribute] public bool Deleted;
        [XmlText] public string Barcode;
    }

    public class DataMatrix
    {
        [XmlAttribute] public int Id;
        // Replace[d] is the digit that the plain digit d (Search) becomes.
        [XmlText] public string Replace;
    }

    // Same numbering as the client's BarcodeType (Tornerel = 3 there too).
    public enum BarcodeKind { Ticket = 0, Unlimited = 1, GenericCode = 2, Tornerel = 3, Legacy = 4 }

    /// <summary>
    /// The barcode rule: an unlimited barcode is listed as such; otherwise 22 characters is a
    /// ticket (2 free characters, 19 scrambled digits, the matrix id digit), 14 is a legacy
    /// ticket, other all-digit barcodes are Tornerel barcodes, the rest generic codes.
    /// </summary>
    public class BarcodeRule
    {
        private readonly Dictionary<int, string> matrices;
        private readonly HashSet<string> unlimited;

        public BarcodeRule(IEnumerable<DataMatrix> matrices, IEnumerable<string> unlimitedBarcodes)
        {
            this.matrices = matrices.ToDictionary(m => m.Id, m => m.Replace);
            unlimited = new HashSet<string>(unlimitedBarcodes);
        }

        public BarcodeKind KindOf(string barcode)
        {
            if (unlimited.Contains(barcode)) return BarcodeKind.Unlimited;
            if (barcode.Length == 22) return BarcodeKind.Ticket;
            if (barcode.Length == 14) return BarcodeKind.Legacy;
            if (barcode.Length > 0 && barcode.All(c => c >= '0' && c <= '9')) return BarcodeKind.Tornerel;
            return BarcodeKind.GenericCode;
        }

        /// <summary>prefix (2 characters) + the 19-digit plain section scrambled + the matrix id.</summary>
        public string Scramble(string prefix, string plain, int matrixId)
        {
            if (prefix.Length != 2 || plain.Length != 19) throw new ArgumentException("prefix must have 2 characters and plain 19");
            string replace = Matrix(matrixId);
            return prefix + new string(plain.Select(c => replace[Digit(c)]).ToArray()) + matrixId;
        }

        /// <summary>The 19-digit plain section of a 22-character ticket; FormatException if it is none.</summary>
        public string Descramble(string barcode)
        {
            if (barcode.Length != 22) throw new FormatException("A ticket has 22 characters, not " + barcode.Length);
            string replace = Matrix(Digit(barcode[21]));
            return new string(barcode.Substring(2, 19).Select(c =>
            {
                int search = replace.IndexOf(c);
                if (search < 0) throw new FormatException("'" + c + "' is not a scrambled digit");
                return (char)('0' + search);
            }).ToArray());
        }

        public int PerformanceIdOf(string barcode)
        {
            return Convert.ToInt32(Descramble(barcode).Substring(3, 4));
        }

        /// <summary>A plain section for a performance: 3 digits, the last 4 digits of the id, a 12-digit serial.</summary>
        public static string PlainSection(int performanceId, long serial)
        {
            return "000" + (performanceId % 10000).ToString("D4") + serial.ToString("D12");
        }

        private string Matrix(int matrixId)
        {
            string replace;
            if (!matrices.TryGetValue(matrixId, out replace)) throw new FormatException("No scramble key matrix " + matrixId);
            return replace;
        }

        private static int Digit(char c)
        {
            if (c < '0' || c > '9') throw new FormatException("'" + c + "' is not a digit");
            return c - '0';
        }
    }
}
