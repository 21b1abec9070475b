// Stand-in for the ticketing system's ScannerService SOAP server and the Tornerel HTTP service:
// the operations, working on the data file and on what it records in memory (paired scanners, scans).
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using P = LorleTec.Obnevio.AccessControl.Scanner.ScannerService;

namespace ScannerServiceHost
{
    public class Service
    {
        // The client's scanner modes and scan types (ScanType enum there).
        public const int Unknown = 0, Entry = 1, Reentry = 3;

        private class PairedScanner
        {
            public int Id;
            public Guid Uid;
            public string Name;
            public DateTime PairedUtc, LastSyncUtc;
        }

        private class RecordedScan
        {
            public int ScannerId;
            public string Barcode;
            public bool Successful;
            public string Message;
            public DateTime UtcTime;
            public int ScannerMode, ScanType;
        }

        private readonly DataFile data;
        private readonly int port;
        private readonly P.Performance[] performances;
        private readonly byte[] passwordHash;
        private readonly string pairingsPath;
        private readonly Dictionary<Guid, PairedScanner> scanners = new Dictionary<Guid, PairedScanner>();
        private readonly List<RecordedScan> scans = new List<RecordedScan>();
        private readonly HashSet<string> tornerelProcessed = new HashSet<string>();
        public readonly BarcodeRule Rule;
        public readonly DateTime Started;

        public Service(DataFile data, DateTime started, int port)
        {
            this.data = data;
            this.port = port;
            Started = started;
            passwordHash = Sha1(data.PairingPassword);
            // Pairings outlive a restart, as the client keeps its pairing in its own database.
            pairingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pairings.txt");
            if (File.Exists(pairingsPath))
                foreach (var line in File.ReadAllLines(pairingsPath))
                {
                    var f = line.Split(new[] { ' ' }, 3);
                    scanners[new Guid(f[1])] = new PairedScanner { Id = int.Parse(f[0]), Uid = new Guid(f[1]), Name = f[2] };
                }
            Rule = new BarcodeRule(data.ScrambleKeyMatrices, data.UnlimitedBarcodes.Where(u => !u.Deleted).Select(u => u.Barcode));
            performances = data.Performances.Select(p => new P.Performance
            {
                PerformanceId = p.Id,
                EventId = p.EventId,
                Name = p.Name,
                Code = p.Code,
                StartDate = started.AddMinutes(p.StartMinutes),
                EndDate = started.AddMinutes(p.EndMinutes),
                AllowMultiDayScans = p.AllowMultiDayScans,
                AllowUnlimitedScans = p.AllowUnlimitedScans,
                Deleted = p.Deleted,
                CreatedDts = started,
                LastModifiedDts = started,
            }).ToArray();
        }

        public static byte[] Sha1(string password)
        {
            // As the client sends it: trimmed, ASCII, SHA-1.
            using (var sha1 = SHA1.Create())
                return sha1.ComputeHash(Encoding.ASCII.GetBytes((password ?? "").Trim()));
        }

        private bool PasswordMatches(byte[] hash)
        {
            return hash != null && hash.SequenceEqual(passwordHash);
        }

        // ---- operations ----

        public Guid GetSystemUIDByPassword(byte[] password)
        {
            return PasswordMatches(password) ? data.SystemUid : Guid.Empty;
        }

        public P.PairResult Pair(Guid scannerUid, byte[] password, string scannerName)
        {
            if (!PasswordMatches(password))
                return new P.PairResult { Successful = false, Message = "Wrong pairing password" };
            if (scannerUid == Guid.Empty)
                return new P.PairResult { Successful = false, Message = "No scanner uid" };
            PairedScanner s;
            if (!scanners.TryGetValue(scannerUid, out s))
            {
                s = new PairedScanner { Id = scanners.Count + 1, Uid = scannerUid };
                scanners.Add(scannerUid, s);
                s.Name = string.IsNullOrEmpty(scannerName) ? "Scanner " + s.Id : scannerName;
                File.AppendAllText(pairingsPath, s.Id + " " + s.Uid + " " + s.Name + Environment.NewLine);
            }
            s.PairedUtc = DateTime.UtcNow;
            return new P.PairResult { Successful = true, Message = "Scanner paired", AccessControlScannerId = s.Id };
        }

        public P.SyncResult Sync(Guid scannerUid, P.SyncScannerData upload)
        {
            PairedScanner s;
            if (!scanners.TryGetValue(scannerUid, out s))
                return new P.SyncResult { Successful = false, Message = "Unknown scanner: pair it first", UTCTime = DateTime.UtcNow };

            // Keep the scans the scanner took offline.
            if (upload != null && upload.Scans != null)
                foreach (var u in upload.Scans)
                    scans.Add(new RecordedScan
                    {
                        ScannerId = s.Id,
                        Barcode = u.Barcode ?? "",
                        Successful = u.Successful,
                        Message = u.Message,
                        UtcTime = u.UTCTime.Kind == DateTimeKind.Local ? u.UTCTime.ToUniversalTime() : u.UTCTime,
                        ScannerMode = u.AccessControlScannerModeID,
                        ScanType = u.AccessControlScanTypeID,
                    });
            s.LastSyncUtc = DateTime.UtcNow;

            var set = data.Settings;
            return new P.SyncResult
            {
                Successful = true,
                UTCTime = DateTime.UtcNow,
                Scanner = new P.AccessControlScanner
                {
                    AccessControlScannerId = s.Id,
                    ScannerUid = s.Uid,
                    Name = s.Name,
                    Description = s.Name + " at " + GateName(data.ScannerGateId),
                    GateId = data.ScannerGateId,
                    CreatedDts = s.PairedUtc,
                    LastModifiedDts = s.PairedUtc,
                    LastPairedDts = s.PairedUtc,
                    LastInitDts = s.PairedUtc,
                    LastSyncDts = s.LastSyncUtc,
                },
                TicketSystemName = set.TicketSystemName,
                SwacScanBufferStartMinutes = set.SwacScanBufferStartMinutes,
                SwacScanBufferEndMinutes = set.SwacScanBufferEndMinutes,
                AllowLegacyScans = set.AllowLegacyScans,
                AllowOfflineScans = set.AllowOfflineScans,
                AllowReentry = set.AllowReentry,
                AllScannersScanAll = set.AllScannersScanAll,
                ScannerConfigPassword = set.ScannerConfigPassword,
                Performances = performances.Where(p => !p.Deleted).ToArray(),
                DeletedPerformances = performances.Where(p => p.Deleted).ToArray(),
                Events = data.Events.Where(e => !e.Deleted).Select(ToEvent).ToArray(),
                DeletedEvents = data.Events.Where(e => e.Deleted).Select(ToEvent).ToArray(),
                Gates = data.Gates.Where(g => !g.Deleted).Select(ToGate).ToArray(),
                DeletedGates = data.Gates.Where(g => g.Deleted).Select(ToGate).ToArray(),
                ScannerEvents = data.ScannerEvents.Select((id, i) => new P.AccessControlScannerEvent
                {
                    AccessControlScannerEventId = s.Id * 1000 + i + 1, AccessControlScannerId = s.Id, EventId = id
                }).ToArray(),
                ScannerPerformances = data.ScannerPerformances.Select((id, i) => new P.AccessControlScannerPerformance
                {
                    AccessControlScannerPerformanceId = s.Id * 1000 + i + 1, AccessControlScannerId = s.Id, PerformanceId = id
                }).ToArray(),
                UnlimitedBarcodes = data.UnlimitedBarcodes.Where(u => !u.Deleted).Select(ToUnlimited).ToArray(),
                DeletedUnlimitedBarcodes = data.UnlimitedBarcodes.Where(u => u.Deleted).Select(ToUnlimited).ToArray(),
                BarcodeScrambleKeyMatrices = data.ScrambleKeyMatrices.SelectMany(m => Enumerable.Range(0, 10).Select(d => new P.BarcodeScrambleKeyMatrix
                {
                    BarcodeScrambleKeyMatrixId = m.Id * 10 + d + 1,
                    MatrixId = m.Id,
                    Search = d,
                    Replace = m.Replace[d] - '0',
                    CreatedDts = Started,
                    LastModifiedDts = Started,
                })).ToArray(),
                DeletedScannerEvents = new P.AccessControlScannerEvent[0],
                DeletedScannerPerformances = new P.AccessControlScannerPerformance[0],
                DeletedBarcodeScrambleKeyMatrices = new P.BarcodeScrambleKeyMatrix[0],
            };
        }

        public P.ValidateResult Validate(Guid scannerUid, string barcode, int scannerMode)
        {
            try
            {
                PairedScanner s;
                if (!scanners.TryGetValue(scannerUid, out s))
                    return new P.ValidateResult { Successful = false, Message = "Unknown scanner: pair it first", ScanType = scannerMode };
                barcode = barcode ?? "";
                int resultMode;
                string rejection = Check(s, barcode, scannerMode, out resultMode);
                bool ok = rejection == null;
                string message = ok ? (resultMode == Reentry ? "Valid re-entry" : "Valid ticket") : rejection;
                scans.Add(new RecordedScan
                {
                    ScannerId = s.Id, Barcode = barcode, Successful = ok, Message = message,
                    UtcTime = DateTime.UtcNow, ScannerMode = scannerMode, ScanType = resultMode,
                });
                return new P.ValidateResult { Successful = ok, Message = message, ScanType = resultMode };
            }
            catch (Exception ex)
            {
                return new P.ValidateResult { Successful = false, IsError = true, Message = "Server error: " + ex.Message, ScanType = scannerMode };
            }
        }

        /// <summary>
        /// The client's offline ticket rules, on the server's data. Returns null when the ticket
        /// is accepted, else the reason; resultMode is the scan type to report.
        /// </summary>
        private string Check(PairedScanner scanner, string barcode, int mode, out int resultMode)
        {
            resultMode = mode;
            if (barcode.Length == 0) return "Blank barcode";

            BarcodeKind kind = Rule.KindOf(barcode);
            // An unlimited barcode never counts as scanned.
            RecordedScan prior = kind == BarcodeKind.Unlimited ? null
                : scans.LastOrDefault(x => x.Successful && x.Barcode == barcode);
            if (mode == Entry && prior != null) resultMode = Reentry;
            bool entryMode = mode == Entry || mode == Unknown;

            if (kind == BarcodeKind.Legacy)
            {
                if (!data.Settings.AllowLegacyScans) return "Legacy tickets are not allowed";
                if (entryMode && prior != null && !data.Settings.AllowReentry) return "Ticket already scanned";
                return null;
            }
            if (kind == BarcodeKind.Tornerel || kind == BarcodeKind.GenericCode) return "Invalid barcode";

            int performanceId;
            try { performanceId = Rule.PerformanceIdOf(barcode); }
            catch (FormatException) { return "Invalid barcode"; }

            // By its id or the last 4 digits of it, as the client looks it up.
            P.Performance performance = performances.FirstOrDefault(p => !p.Deleted
                && (p.PerformanceId == performanceId || p.PerformanceId % 10000 == performanceId));
            if (performance == null) return "Invalid performance";

            if (performance.AllowUnlimitedScans && resultMode == Reentry) resultMode = Entry;

            if (!data.Settings.AllScannersScanAll && !data.ScannerPerformances.Contains(performance.PerformanceId))
                return "Invalid performance";

            DateTime now = DateTime.Now;
            if (now < ScanStart(performance) || now > ScanEnd(performance)) return "Outside the scan window";

            if (!entryMode || prior == null) return null;        // other modes: no re-entry rules
            if (performance.AllowUnlimitedScans) return null;
            if (performance.AllowMultiDayScans)
            {
                if (DateTime.UtcNow.Date > prior.UtcTime.Date) return null;   // a later day
                if (data.Settings.AllowReentry) return null;
                // Same day: refused when the last successful scan was an entry.
                return prior.ScannerMode == Entry ? "Ticket already scanned today" : null;
            }
            if (data.Settings.AllowReentry) return null;
            return "Ticket already scanned";
        }

        public DateTime ScanStart(P.Performance p) { return p.StartDate.AddMinutes(-data.Settings.SwacScanBufferStartMinutes); }
        public DateTime ScanEnd(P.Performance p) { return p.EndDate.AddMinutes(data.Settings.SwacScanBufferEndMinutes); }

        public P.UpdateResult CheckForUpdates(Guid scannerUid, string version)
        {
            Version sent, latest;
            if (!Version.TryParse((version ?? "").Trim(), out sent))
                return new P.UpdateResult { Successful = false, Message = "Not a version: " + version };
            if (!Version.TryParse(data.LatestClientVersion ?? "", out latest))
                return new P.UpdateResult { Successful = true, Message = "No version published" };
            bool newer = latest > sent;
            return new P.UpdateResult
            {
                Successful = true,
                RequiresUpdate = newer,
                Message = newer ? "Version " + latest + " is available" : "Up to date",
                UpdateUrl = newer ? "http://127.0.0.1:" + port + "/update" : null,
            };
        }

        /// <summary>The bytes of the update package the data file names, beside the exe; null when none is named or the file is missing.</summary>
        public byte[] UpdatePackage()
        {
            if (string.IsNullOrEmpty(data.UpdatePackage)) return null;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, data.UpdatePackage);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>Tornerel: 1 the first time a listed barcode comes, then 0.</summary>
        public string TornerelJson(string barcode)
        {
            int processed;
            string description;
            if (!data.TornerelBarcodes.Contains(barcode)) { processed = 0; description = "Unknown barcode"; }
            else if (!tornerelProcessed.Add(barcode)) { processed = 0; description = "Ticket already scanned"; }
            else { processed = 1; description = "Valid ticket"; }
            return "[{\"Processed\":" + processed + ",\"ProcessedDescription\":\"" + description + "\"}]";
        }

        // ---- for the start-up listing ----

        public IEnumerable<string> SampleBarcodes()
        {
            var now = DateTime.Now;
            Func<P.Performance, bool> open = p => ScanStart(p) <= now && now <= ScanEnd(p);
            Func<P.Performance, bool> assigned = p => data.Settings.AllScannersScanAll || data.ScannerPerformances.Contains(p.PerformanceId);
            var live = performances.Where(p => !p.Deleted).ToList();
            var picks = new[]
            {
                Tuple.Create("valid ticket, on now", live.FirstOrDefault(p => open(p) && assigned(p) && !p.AllowMultiDayScans && !p.AllowUnlimitedScans)),
                Tuple.Create("ticket, later (not scannable now)", live.FirstOrDefault(p => ScanStart(p) > now && assigned(p))),
                Tuple.Create("multi-day ticket", live.FirstOrDefault(p => p.AllowMultiDayScans && assigned(p))),
                Tuple.Create("unlimited-scan performance", live.FirstOrDefault(p => p.AllowUnlimitedScans && assigned(p))),
                Tuple.Create("ticket, performance not assigned", live.FirstOrDefault(p => !assigned(p))),
            };
            int serial = 0;
            foreach (var pick in picks)
            {
                serial++;
                if (pick.Item2 == null) continue;
                string plain = BarcodeRule.PlainSection(pick.Item2.PerformanceId, 481516234200 + serial);
                yield return Rule.Scramble("10", plain, (serial * 3) % 10) + "  " + pick.Item1 + " (performance " + pick.Item2.PerformanceId + ")";
            }
            var unlimited = data.UnlimitedBarcodes.FirstOrDefault(u => !u.Deleted);
            if (unlimited != null) yield return unlimited.Barcode + "  unlimited barcode";
            var first = live.FirstOrDefault(open);
            yield return "55" + ((first != null ? first.PerformanceId : 0) % 10000).ToString("D4") + "00000001  legacy ticket (14 characters)";
            var tornerel = data.TornerelBarcodes.FirstOrDefault();
            if (tornerel != null) yield return tornerel + "  Tornerel barcode";
        }

        // ---- helpers ----

        private string GateName(int id)
        {
            var g = data.Gates.FirstOrDefault(x => x.Id == id);
            return g != null ? g.Name : "gate " + id;
        }

        private P.Event ToEvent(DataEvent e)
        {
            return new P.Event { EventId = e.Id, Name = e.Name, Active = !e.Deleted, Deleted = e.Deleted, CreatedDts = Started, LastModifiedDts = Started };
        }

        private P.Gate ToGate(DataGate g)
        {
            return new P.Gate { GateId = g.Id, Name = g.Name, CreatedDts = Started, LastModifiedDts = Started };
        }

        private static P.UnlimitedBarcode ToUnlimited(DataUnlimitedBarcode u)
        {
            return new P.UnlimitedBarcode { OrderLineItemId = u.OrderLineItemId, Barcode = u.Barcode };
        }
    }
}
