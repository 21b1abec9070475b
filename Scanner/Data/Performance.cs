/*
 * Maps rows of the Performances table to Performance objects and back. Each static method opens
 * its own SQL Server Compact connection, runs one text command and closes the connection in a
 * finally block that swallows its own errors. CreateFromReader turns a reader row into an object
 * and is used by GetByPerformanceId. Insert and Update bind all ten fields as named parameters,
 * each passed through PrepareForSave. Failures are rethrown as a plain Exception with the same
 * message and the original as InnerException.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary>
    /// The internal backing fields let CreateFromReader, Insert and Update read and write values
    /// directly, bypassing the properties.
    /// </summary>
    public class PerformanceBase : ObjectBase
    {
        #region Class Properties

        internal int _performanceId = 0;
        public int PerformanceId
        {
            get { return _performanceId; }
            set { _performanceId = value; }
        }

        internal int _eventId = 0;
        public int EventId
        {
            get { return _eventId; }
            set { _eventId = value; }
        }

        internal string _name = null;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        internal string _code = null;
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }


        /// <summary>
        /// Stays at default(DateTime), which is DateTime.MinValue, when CreateFromReader finds
        /// NULL. The same holds for ScanEnd, StartDate and EndDate.
        /// </summary>
        internal DateTime _scanStart;
        public DateTime ScanStart
        {
            get { return _scanStart; }
            set { _scanStart = value; }
        }


        internal DateTime _scanEnd;
        public DateTime ScanEnd
        {
            get { return _scanEnd; }
            set { _scanEnd = value; }
        }


        internal DateTime _startDate;
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        internal DateTime _endDate;
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }


        internal bool _allowMultiDayScans = false;
        public bool AllowMultiDayScans
        {
            get { return _allowMultiDayScans; }
            set { _allowMultiDayScans = value; }
        }

        internal bool _allowUnlimitedScans = false;
        public bool AllowUnlimitedScans
        {
            get { return _allowUnlimitedScans; }
            set { _allowUnlimitedScans = value; }
        }

        #endregion

        #region CreateFromReader

        /// <summary>
        /// The reader must be positioned on a row that has all ten columns, because GetOrdinal
        /// throws for a missing name. Each column is checked for DBNull first. A NULL leaves the
        /// field at its initializer, so a NULL PerformanceId reads back as 0 and a NULL Name as
        /// null, and those rows look the same as rows that hold those values.
        /// </summary>
        internal static Performance CreateFromReader(SqlCeDataReader reader)
        {
            Performance performance = new Performance();
            if (!reader.IsDBNull(reader.GetOrdinal("PerformanceId")))
                performance._performanceId = reader.GetInt32(reader.GetOrdinal("PerformanceId"));
            if (!reader.IsDBNull(reader.GetOrdinal("EventId")))
                performance._eventId = reader.GetInt32(reader.GetOrdinal("EventId"));
            if (!reader.IsDBNull(reader.GetOrdinal("Name")))
                performance._name = reader.GetString(reader.GetOrdinal("Name"));
            if (!reader.IsDBNull(reader.GetOrdinal("ScanStart")))
                performance._scanStart = reader.GetDateTime(reader.GetOrdinal("ScanStart"));
            if (!reader.IsDBNull(reader.GetOrdinal("ScanEnd")))
                performance._scanEnd = reader.GetDateTime(reader.GetOrdinal("ScanEnd"));
            if (!reader.IsDBNull(reader.GetOrdinal("Code")))
                performance._code = reader.GetString(reader.GetOrdinal("Code"));
            if (!reader.IsDBNull(reader.GetOrdinal("StartDate")))
                performance._startDate = reader.GetDateTime(reader.GetOrdinal("StartDate"));
            if (!reader.IsDBNull(reader.GetOrdinal("EndDate")))
                performance._endDate = reader.GetDateTime(reader.GetOrdinal("EndDate"));
            if (!reader.IsDBNull(reader.GetOrdinal("AllowMultiDayScans")))
                performance._allowMultiDayScans = reader.GetBoolean(reader.GetOrdinal("AllowMultiDayScans"));
            if (!reader.IsDBNull(reader.GetOrdinal("AllowUnlimitedScans")))
                performance._allowUnlimitedScans = reader.GetBoolean(reader.GetOrdinal("AllowUnlimitedScans"));
            return performance;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Removes every row whose PerformanceId equals the argument. If no row matches, the
        /// command affects no rows and no error is raised, since the affected count is not checked.
        /// </summary>
        public static void DeleteByPerformanceId(int performanceId)
        {
            SqlCeConnection cn = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand("DELETE FROM Performances WHERE PerformanceId = @PerformanceId", cn);
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.AddWithValue("@PerformanceId", performanceId);
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Wrapping changes the type callers see to System.Exception. Code that wants a
                // SqlCeException must look at InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // cn is still null if the SqlCeConnection constructor threw, and Close then
                // throws. The empty catch keeps that error from replacing the exception already in
                // flight.
                try
                {
                    cn.Close();
                }
                catch { }
            }
        }

        #endregion

        #region Read

        /// <summary>
        /// Returns null when no row matches. When several rows match, only the first row the reader
        /// yields is used, and the query sets no order.
        /// </summary>
        public static Performance GetByPerformanceId(int performanceId)
        {
            Performance returnValue = null;
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);
                // A row matches either on its full PerformanceId or on that id's last four decimal
                // digits. For example, PerformanceId 12345 becomes the text "12345" with Len 5,
                // and Substring from position 2 for 4 characters gives "2345", so an argument of
                // 2345 also finds this row.
                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM Performances WHERE PerformanceId = @PerformanceId or convert(int,Substring(convert(nvarchar(16),PerformanceId),Len(convert(nvarchar(16),PerformanceId))-3,4)) = @PerformanceId", cn);
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.AddWithValue("@PerformanceId", performanceId);
                cn.Open();
                reader = cmd.ExecuteReader();
                if (reader.Read())
                    returnValue = CreateFromReader(reader);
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
                    // reader is still null if the failure came before ExecuteReader, and the empty
                    // catch absorbs the error that Close then raises. On success this is a second
                    // Close after the one in the try block.
                    reader.Close();
                }
                catch { }
                try
                {
                    cn.Close();
                }
                catch { }
            }

            return returnValue;
        }

        #endregion

        #region Insert

        /// <summary>
        /// The caller supplies PerformanceId, which is written as given and not generated here. The
        /// same instance is returned unchanged.
        /// </summary>
        public static Performance Insert(Performance performance)
        {
            SqlCeConnection cn = null;

            try
            {
                SqlCeCommand cmd = null;

                cn = new SqlCeConnection(ConnectionString);
                cmd = new SqlCeCommand("INSERT INTO Performances (PerformanceId, EventId, Name, ScanStart, ScanEnd, Code, StartDate, EndDate, AllowMultiDayScans, AllowUnlimitedScans) VALUES (@PerformanceId, @EventId, @Name, @ScanStart, @ScanEnd, @Code, @StartDate, @EndDate, @AllowMultiDayScans, @AllowUnlimitedScans)", cn);
                cmd.CommandType = CommandType.Text;
                // Each parameter name must match its placeholder in the INSERT text, and every
                // value goes through PrepareForSave before it is bound.
                cmd.Parameters.AddWithValue("@PerformanceId", PrepareForSave(performance._performanceId));
                cmd.Parameters.AddWithValue("@EventId", PrepareForSave(performance._eventId));
                cmd.Parameters.AddWithValue("@Name", PrepareForSave(performance._name));
                cmd.Parameters.AddWithValue("@ScanStart", PrepareForSave(performance._scanStart));
                cmd.Parameters.AddWithValue("@ScanEnd", PrepareForSave(performance._scanEnd));
                cmd.Parameters.AddWithValue("@Code", PrepareForSave(performance._code));
                cmd.Parameters.AddWithValue("@StartDate", PrepareForSave(performance._startDate));
                cmd.Parameters.AddWithValue("@EndDate", PrepareForSave(performance._endDate));
                cmd.Parameters.AddWithValue("@AllowMultiDayScans", PrepareForSave(performance._allowMultiDayScans));
                cmd.Parameters.AddWithValue("@AllowUnlimitedScans", PrepareForSave(performance._allowUnlimitedScans));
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
                catch { }
            }

            return performance;
        }

        #endregion

        #region Update

        /// <summary>
        /// Rewrites the nine other columns of the row whose PerformanceId matches. PerformanceId
        /// itself appears only in the WHERE clause, so this method cannot change it. If no row
        /// matches, nothing changes and no error is raised.
        /// </summary>
        public static Performance Update(Performance performance)
        {
            SqlCeConnection cn = null;

            try
            {
                SqlCeCommand cmd = null;

                cn = new SqlCeConnection(ConnectionString);
                cmd = new SqlCeCommand("UPDATE Performances SET EventId = @EventId, Name = @Name, ScanStart = @ScanStart, ScanEnd = @ScanEnd, Code = @Code, StartDate = @StartDate, EndDate = @EndDate, AllowMultiDayScans = @AllowMultiDayScans, ALlowUnlimitedScans = @AllowUnlimitedScans WHERE PerformanceId = @PerformanceId", cn);
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.AddWithValue("@PerformanceId", PrepareForSave(performance._performanceId));
                cmd.Parameters.AddWithValue("@EventId", PrepareForSave(performance._eventId));
                cmd.Parameters.AddWithValue("@Name", PrepareForSave(performance._name));
                cmd.Parameters.AddWithValue("@ScanStart", PrepareForSave(performance._scanStart));
                cmd.Parameters.AddWithValue("@ScanEnd", PrepareForSave(performance._scanEnd));
                cmd.Parameters.AddWithValue("@Code", PrepareForSave(performance._code));
                cmd.Parameters.AddWithValue("@StartDate", PrepareForSave(performance._startDate));
                cmd.Parameters.AddWithValue("@EndDate", PrepareForSave(performance._endDate));
                cmd.Parameters.AddWithValue("@AllowMultiDayScans", PrepareForSave(performance._allowMultiDayScans));
                cmd.Parameters.AddWithValue("@AllowUnlimitedScans", PrepareForSave(performance._allowUnlimitedScans));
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
                catch { }
            }

            return performance;
        }

        #endregion
    }

    /// <summary>
    /// The concrete type that CreateFromReader and the static methods create and return. It adds
    /// nothing to PerformanceBase.
    /// </summary>
    public class Performance : PerformanceBase
    {
    }
}
