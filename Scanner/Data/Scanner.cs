/*
 * Maps rows of the Scanners table in a SQL Server Compact database to Scanner objects and back,
 * and answers whether a performance is assigned for scanning. ScannerBase holds one field per
 * column behind plain get/set properties; CreateFromReader copies the current reader row into a
 * new Scanner, and the two lookup methods call it for the first row they read. Insert and Update
 * bind every field as a named parameter after passing it through PrepareForSave from ObjectBase,
 * while the delete methods and the performance check each run a single statement. Each static data
 * method opens its own connection from ObjectBase's ConnectionString and rethrows any failure as a
 * new Exception with the same message and the original as inner exception. Each one also closes
 * the connection in a finally block that swallows errors from the close itself.
 */
using System;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary>
    /// Fields are internal so CreateFromReader can write them on a new Scanner and Insert and
    /// Update can read them straight from the argument. The properties do no validation or change
    /// tracking, and a value set here reaches the database only when Insert or Update is called
    /// with this object.
    /// </summary>
    public class ScannerBase : ObjectBase
    {
        //Fields

        internal int _scannerId;

        /// <summary>
        /// Like every field here, this keeps its type default (zero, false or null) when
        /// CreateFromReader finds the column NULL. After loading, a NULL column therefore looks the
        /// same as a stored default value.
        /// </summary>
        internal Guid _scannerUid;

        internal string _name;

        internal string _description;

        internal int _gateId;

        internal bool _online;

        internal string _ticketSystemName;

        /// <summary>
        /// Both buffer values are read and written as plain Int32 minute counts, and nothing in
        /// this class checks their range or compares start with end.
        /// </summary>
        internal int _swacScanBufferStartMinutes;

        internal int _swacScanBufferEndMinutes;

        internal bool _AllowLegacyScans;

        internal bool _AllowOfflineScans;

        internal bool _AllowReentry;

        internal bool _AllScannersScanAll;

        internal string _ScannerConfigPassword;

        /// <summary>
        /// The backing column is named ScannerMode, not Mode, so CreateFromReader, Insert and
        /// Update all use that column name for this field.
        /// </summary>
        internal int _mode;

        /// <summary>
        /// Update uses this value in its WHERE clause, so changing it before Update targets a
        /// different row rather than renumbering the current one.
        /// </summary>
        public int ScannerId
        {
            get
            {
                return _scannerId;
            }
            set
            {
                _scannerId = value;
            }
        }

        public Guid ScannerUid
        {
            get
            {
                return _scannerUid;
            }
            set
            {
                _scannerUid = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public int GateId
        {
            get
            {
                return _gateId;
            }
            set
            {
                _gateId = value;
            }
        }

        public bool Online
        {
            get
            {
                return _online;
            }
            set
            {
                _online = value;
            }
        }

        public string TicketSystemName
        {
            get
            {
                return _ticketSystemName;
            }
            set
            {
                _ticketSystemName = value;
            }
        }

        public int SwacScanBufferStartMinutes
        {
            get
            {
                return _swacScanBufferStartMinutes;
            }
            set
            {
                _swacScanBufferStartMinutes = value;
            }
        }

        public int SwacScanBufferEndMinutes
        {
            get
            {
                return _swacScanBufferEndMinutes;
            }
            set
            {
                _swacScanBufferEndMinutes = value;
            }
        }

        public bool AllowLegacyScans
        {
            get
            {
                return _AllowLegacyScans;
            }
            set
            {
                _AllowLegacyScans = value;
            }
        }

        public bool AllowOfflineScans
        {
            get
            {
                return _AllowOfflineScans;
            }
            set
            {
                _AllowOfflineScans = value;
            }
        }

        public bool AllowReentry
        {
            get
            {
                return _AllowReentry;
            }
            set
            {
                _AllowReentry = value;
            }
        }

        public bool AllScannersScanAll
        {
            get
            {
                return _AllScannersScanAll;
            }
            set
            {
                _AllScannersScanAll = value;
            }
        }

        public string ScannerConfigPassword
        {
            get
            {
                return _ScannerConfigPassword;
            }
            set
            {
                _ScannerConfigPassword = value;
            }
        }

        public int Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        /// <summary>
        /// Precondition: the reader must already be on a row, that is, Read has returned true.
        /// Every one of the fifteen column names below must be present in the result set or
        /// GetOrdinal throws, and each column's type must match its typed getter. For example,
        /// GetInt32 needs an integer column. The lookup methods meet this with SELECT * on
        /// Scanners.
        /// </summary>
        internal static Scanner CreateFromReader(SqlCeDataReader reader)
        {
            // The concrete Scanner is created rather than ScannerBase, so callers get back the
            // type their signatures declare.
            Scanner scanner = new Scanner();

            // Each column follows the same pattern: test for DBNull first, because the typed
            // getters throw on a NULL value.
            if (!reader.IsDBNull(reader.GetOrdinal("ScannerId")))
            {
                scanner._scannerId = reader.GetInt32(reader.GetOrdinal("ScannerId"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("ScannerUid")))
            {
                scanner._scannerUid = reader.GetGuid(reader.GetOrdinal("ScannerUid"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("Name")))
            {
                scanner._name = reader.GetString(reader.GetOrdinal("Name"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("Description")))
            {
                scanner._description = reader.GetString(reader.GetOrdinal("Description"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("GateId")))
            {
                scanner._gateId = reader.GetInt32(reader.GetOrdinal("GateId"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("Online")))
            {
                scanner._online = reader.GetBoolean(reader.GetOrdinal("Online"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("TicketSystemName")))
            {
                scanner._ticketSystemName = reader.GetString(reader.GetOrdinal("TicketSystemName"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("SwacScanBufferStartMinutes")))
            {
                scanner._swacScanBufferStartMinutes = reader.GetInt32(reader.GetOrdinal("SwacScanBufferStartMinutes"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("SwacScanBufferEndMinutes")))
            {
                scanner._swacScanBufferEndMinutes = reader.GetInt32(reader.GetOrdinal("SwacScanBufferEndMinutes"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("AllowLegacyScans")))
            {
                scanner._AllowLegacyScans = reader.GetBoolean(reader.GetOrdinal("AllowLegacyScans"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("AllowOfflineScans")))
            {
                scanner._AllowOfflineScans = reader.GetBoolean(reader.GetOrdinal("AllowOfflineScans"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("AllowReentry")))
            {
                scanner._AllowReentry = reader.GetBoolean(reader.GetOrdinal("AllowReentry"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("AllScannersScanAll")))
            {
                scanner._AllScannersScanAll = reader.GetBoolean(reader.GetOrdinal("AllScannersScanAll"));
            }

            if (!reader.IsDBNull(reader.GetOrdinal("ScannerConfigPassword")))
            {
                scanner._ScannerConfigPassword = reader.GetString(reader.GetOrdinal("ScannerConfigPassword"));
            }

            // The column name differs from the property name Mode, so a renamed property does not
            // change this lookup.
            if (!reader.IsDBNull(reader.GetOrdinal("ScannerMode")))
            {
                scanner._mode = reader.GetInt32(reader.GetOrdinal("ScannerMode"));
            }

            return scanner;
        }
        /// <summary>
        /// No affected-row count is returned, so deleting an id that does not exist completes
        /// without any signal.
        /// </summary>
        public static void DeleteByScannerId(int scannerId)
        {
            SqlCeConnection cn = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);

                // The id is sent as a parameter rather than concatenated into the SQL text.
                SqlCeCommand cmd = new SqlCeCommand("DELETE FROM Scanners WHERE ScannerId = @ScannerId", cn);
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);

                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Callers only ever see System.Exception from here. To tell a SqlCeException
                // apart, they have to inspect InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // If the SqlCeConnection constructor itself threw, cn is still null here. The
                // empty catch absorbs the resulting error so the first exception is the one that
                // propagates.
                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Removes every row whose Barcode column equals the argument. That column is not mapped by
        /// any field in this class, so it is neither loaded nor saved here.
        /// </summary>
        public static void DeleteByBarcode(string barcode)
        {
            SqlCeConnection cn = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);

                SqlCeCommand cmd = new SqlCeCommand("DELETE FROM Scanners WHERE Barcode = @Barcode", cn);
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@Barcode", barcode);

                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Returns null when no row matches. If several rows share the id, only the first one read
        /// is turned into a Scanner.
        /// </summary>
        public static Scanner GetByScannerId(int scannerId)
        {
            Scanner returnValue = null;
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);

                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM Scanners WHERE ScannerId = @ScannerId", cn);
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);

                cn.Open();
                reader = cmd.ExecuteReader();

                // A single Read call means at most one row is consumed; any further rows are
                // discarded when the reader closes.
                if (reader.Read())
                {
                    returnValue = Scanner.CreateFromReader(reader);
                }

                // This closes the reader on the normal path. The finally block closes it again,
                // and it also covers the case where Read or CreateFromReader threw.
                reader.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try
                {
                    // The reader is still null if the failure happened before ExecuteReader
                    // returned, and the empty catch covers that path.
                    reader.Close();
                }
                catch
                {
                }

                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Same flow as GetByScannerId, keyed by the Guid column: null when nothing matches, first
        /// row only when several do.
        /// </summary>
        public static Scanner GetByScannerUid(Guid scannerUid)
        {
            Scanner returnValue = null;
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);

                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM Scanners WHERE ScannerUid = @ScannerUid", cn);
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerUid", scannerUid);

                cn.Open();
                reader = cmd.ExecuteReader();

                if (reader.Read())
                {
                    returnValue = Scanner.CreateFromReader(reader);
                }

                reader.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try
                {
                    reader.Close();
                }
                catch
                {
                }

                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }

            return returnValue;
        }
        /// <summary>
        /// All fifteen columns are written, including ScannerId, so the caller must set the id
        /// before calling. The returned value is the argument itself, and nothing generated by the
        /// database is read back into it.
        /// </summary>
        public static Scanner Insert(Scanner scanner)
        {
            SqlCeConnection cn = null;

            try
            {
                SqlCeCommand cmd;

                cn = new SqlCeConnection(ConnectionString);
                // The column list and VALUES list must stay in step with the parameters added
                // below and with the columns CreateFromReader reads. Otherwise a saved field would
                // not round-trip.
                cmd = new SqlCeCommand("INSERT INTO Scanners (ScannerId, ScannerUid, Name, Description, GateId, Online, TicketSystemName, SwacScanBufferStartMinutes, SwacScanBufferEndMinutes, AllowLegacyScans, AllowOfflineScans, AllowReentry, AllScannersScanAll, ScannerConfigPassword, ScannerMode) VALUES (@ScannerId, @ScannerUid, @Name, @Description, @GateId, @Online, @TicketSystemName, @SwacScanBufferStartMinutes, @SwacScanBufferEndMinutes, @AllowLegacyScans, @AllowOfflineScans, @AllowReentry, @AllScannersScanAll, @ScannerConfigPassword, @ScannerMode)", cn);
                cmd.CommandType = System.Data.CommandType.Text;

                // Every field passes through PrepareForSave before it is bound, so any conversion
                // that method applies covers all columns uniformly.
                cmd.Parameters.AddWithValue("@ScannerId", PrepareForSave(scanner._scannerId));
                cmd.Parameters.AddWithValue("@ScannerUid", PrepareForSave(scanner._scannerUid));
                cmd.Parameters.AddWithValue("@Name", PrepareForSave(scanner._name));
                cmd.Parameters.AddWithValue("@Description", PrepareForSave(scanner._description));
                cmd.Parameters.AddWithValue("@GateId", PrepareForSave(scanner._gateId));
                cmd.Parameters.AddWithValue("@Online", PrepareForSave(scanner._online));
                cmd.Parameters.AddWithValue("@TicketSystemName", PrepareForSave(scanner._ticketSystemName));
                cmd.Parameters.AddWithValue("@SwacScanBufferStartMinutes", PrepareForSave(scanner._swacScanBufferStartMinutes));
                cmd.Parameters.AddWithValue("@SwacScanBufferEndMinutes", PrepareForSave(scanner._swacScanBufferEndMinutes));
                cmd.Parameters.AddWithValue("@AllowLegacyScans", PrepareForSave(scanner._AllowLegacyScans));
                cmd.Parameters.AddWithValue("@AllowOfflineScans", PrepareForSave(scanner._AllowOfflineScans));
                cmd.Parameters.AddWithValue("@AllowReentry", PrepareForSave(scanner._AllowReentry));
                cmd.Parameters.AddWithValue("@AllScannersScanAll", PrepareForSave(scanner._AllScannersScanAll));
                cmd.Parameters.AddWithValue("@ScannerConfigPassword", PrepareForSave(scanner._ScannerConfigPassword));
                cmd.Parameters.AddWithValue("@ScannerMode", PrepareForSave(scanner._mode));

                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }

            return scanner;
        }
        /// <summary>
        /// ScannerId appears only in the WHERE clause, so this overwrites the other fourteen
        /// columns of the matching row. If no row has that id, nothing changes and no error is
        /// raised. The argument is returned as is.
        /// </summary>
        public static Scanner Update(Scanner scanner)
        {
            SqlCeConnection cn = null;

            try
            {
                SqlCeCommand cmd;

                cn = new SqlCeConnection(ConnectionString);
                // The SET list must name the same columns as Insert, apart from ScannerId. A
                // column left out here would keep its old value on every update.
                cmd = new SqlCeCommand("UPDATE Scanners SET ScannerUid = @ScannerUid, Name = @Name, Description = @Description, GateId = @GateId, Online = @Online, TicketSystemName = @TicketSystemName, SwacScanBufferStartMinutes = @SwacScanBufferStartMinutes, SwacScanBufferEndMinutes = @SwacScanBufferEndMinutes, AllowLegacyScans = @AllowLegacyScans, AllowOfflineScans = @AllowOfflineScans, AllowReentry = @AllowReentry, AllScannersScanAll = @AllScannersScanAll, ScannerConfigPassword = @ScannerConfigPassword, ScannerMode = @ScannerMode WHERE ScannerId = @ScannerId", cn);
                cmd.CommandType = System.Data.CommandType.Text;

                cmd.Parameters.AddWithValue("@ScannerId", PrepareForSave(scanner._scannerId));
                cmd.Parameters.AddWithValue("@ScannerUid", PrepareForSave(scanner._scannerUid));
                cmd.Parameters.AddWithValue("@Name", PrepareForSave(scanner._name));
                cmd.Parameters.AddWithValue("@Description", PrepareForSave(scanner._description));
                cmd.Parameters.AddWithValue("@GateId", PrepareForSave(scanner._gateId));
                cmd.Parameters.AddWithValue("@Online", PrepareForSave(scanner._online));
                cmd.Parameters.AddWithValue("@TicketSystemName", PrepareForSave(scanner._ticketSystemName));
                cmd.Parameters.AddWithValue("@SwacScanBufferStartMinutes", PrepareForSave(scanner._swacScanBufferStartMinutes));
                cmd.Parameters.AddWithValue("@SwacScanBufferEndMinutes", PrepareForSave(scanner._swacScanBufferEndMinutes));
                cmd.Parameters.AddWithValue("@AllowLegacyScans", PrepareForSave(scanner._AllowLegacyScans));
                cmd.Parameters.AddWithValue("@AllowOfflineScans", PrepareForSave(scanner._AllowOfflineScans));
                cmd.Parameters.AddWithValue("@AllowReentry", PrepareForSave(scanner._AllowReentry));
                cmd.Parameters.AddWithValue("@AllScannersScanAll", PrepareForSave(scanner._AllScannersScanAll));
                cmd.Parameters.AddWithValue("@ScannerConfigPassword", PrepareForSave(scanner._ScannerConfigPassword));
                cmd.Parameters.AddWithValue("@ScannerMode", PrepareForSave(scanner._mode));

                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }

            return scanner;
        }

        /// <summary>
        /// Returns true when the performance or its event is assigned to a scanner; an unknown id
        /// gives false rather than an error.
        /// </summary>
        public static bool IsScanningForThisPerformance(int performanceId)
        {
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;
            bool value = false;

            try
            {
                SqlCeCommand cmd;

                // Neither join filters by scanner, so an assignment to any scanner, directly or
                // through the event, makes the result true.
                cn = new SqlCeConnection(ConnectionString);
                // A direct assignment in ScannerPerformances or an assignment of its event in
                // ScannerEvents counts. AllScannersScanAll is checked by the caller.
                cmd = new SqlCeCommand("SELECT COUNT(1) FROM Performances p LEFT JOIN ScannerPerformances sp ON sp.PerformanceId = p.PerformanceId LEFT JOIN ScannerEvents e ON p.EventId = e.EventID WHERE p.PerformanceID = @PerformanceId AND (sp.PerformanceId IS NOT NULL OR e.EventID IS NOT NULL)", cn);
                // Both joins are LEFT joins and can multiply rows. For example, a performance with
                // two ScannerPerformances rows and one ScannerEvents row for its event yields 2×1
                // = 2 rows, and the count is 2. With no row in either table, the IS NOT NULL test
                // removes the single joined row and the count is 0.
                cmd.CommandType = System.Data.CommandType.Text;

                // The performance id is bound through PrepareForSave like the saved fields, rather
                // than passed raw.
                cmd.Parameters.AddWithValue("@PerformanceId", PrepareForSave(performanceId));

                cn.Open();
                // COUNT(1) comes back as a boxed Int32 here, so the cast holds; any match by
                // either route makes the result true.
                value = ((int)cmd.ExecuteScalar() >= 1);
            }
            catch (Exception ex)
            {
                // The count is compared inside the try, so a failure in ExecuteScalar or in the
                // cast also arrives wrapped in this plain Exception.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try
                {
                    reader.Close();
                }
                catch
                {
                }

                try
                {
                    cn.Close();
                }
                catch
                {
                }
            }

            return value;
        }
    }
    /// <summary>
    /// Declares no members of its own. It is the concrete type that CreateFromReader builds and
    /// that Insert, Update and the lookups take or return, with all state and data access inherited
    /// from ScannerBase.
    /// </summary>
    public class Scanner : ScannerBase { }
}
