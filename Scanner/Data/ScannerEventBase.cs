/*
 * Maps the ScannerEvents table, whose rows each pair a ScannerId with an EventId, to ScannerEvent
 * objects in a SQL Server Compact database. Each static method opens its own connection from the
 * inherited ConnectionString, binds its ids as named parameters and runs one statement. It then
 * closes the connection in finally, whether the statement succeeded or threw. Lookups build only
 * the first matching row through CreateFromReader, deletes remove every matching row, and Insert
 * writes both fields of a given object. Failures reach callers as a plain Exception that wraps the
 * original error.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary> 
    /// Class that represents a record in the 'ScannerEvents' table 
    /// </summary> 
    public class ScannerEventBase : ObjectBase
    {
        /// <summary>
        /// Holds the scanner id. It is internal so that CreateFromReader and Insert can read and
        /// write the field directly instead of going through the property.
        /// </summary>
        internal int _scannerId;
        public int ScannerId
        {
            get { return _scannerId; }
            set { _scannerId = value; }
        }
        /// <summary>
        /// Holds the event id. Together with the scanner id it is the only data a row carries, and
        /// both stay 0 when the matching column is NULL.
        /// </summary>
        internal int _eventId;
        public int EventId
        {
            get { return _eventId; }
            set { _eventId = value; }
        }
        
        /// <summary> 
        /// Create a ScannerEvent object from the current row in the reader.
        /// </summary> 
        internal static ScannerEvent CreateFromReader(SqlCeDataReader reader)
        {
            // Builds the ScannerEvent subclass so the lookups can return it directly. A NULL
            // column leaves the field at the int default of 0, so a stored 0 and a NULL look the
            // same afterwards. A column name absent from the result makes GetOrdinal throw.
            ScannerEvent retVal = new ScannerEvent();
            if (!reader.IsDBNull(reader.GetOrdinal("ScannerId"))) retVal._scannerId = reader.GetInt32(reader.GetOrdinal("ScannerId"));
            if (!reader.IsDBNull(reader.GetOrdinal("EventId"))) retVal._eventId = reader.GetInt32(reader.GetOrdinal("EventId"));
            return retVal;
        }
        
        /// <summary> 
        /// Delete records in the ScannerEvents table
        /// </summary> 
        public static void DeleteByScannerId(int scannerId)
        {
            // Removes every row for this scanner, whatever its event. ExecuteNonQuery's
            // affected-row count is discarded, so a scanner with no rows completes without any
            // signal.
            SqlCeConnection sqlCeConnection = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "DELETE FROM ScannerEvents WHERE ScannerId = @ScannerId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);
                sqlCeConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The rethrow keeps the message and carries the original SqlCeException in
                // InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // sqlCeConnection is null only if its constructor threw. The empty catch absorbs
                // that and any Close failure, so the exception already in flight is the one that
                // propagates.
                try { sqlCeConnection.Close(); }
                catch { }
            }
        }
        
        /// <summary> 
        /// Delete records in the ScannerEvents table
        /// </summary> 
        public static void DeleteByEventId(int eventId)
        {
            // Deletes by event instead of scanner: the row linking each scanner to this event is
            // removed.
            SqlCeConnection sqlCeConnection = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "DELETE FROM ScannerEvents WHERE EventId = @EventId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@EventId", eventId);
                sqlCeConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try { sqlCeConnection.Close(); }
                catch { }
            }
        }
        
        /// <summary> 
        /// Delete records in the ScannerEvents table
        /// </summary> 
        public static void DeleteByScannerIdEventId(int scannerId, int eventId)
        {
            // Both conditions must hold, so only rows pairing exactly this scanner with this event
            // go. Other rows for either id stay in the table.
            SqlCeConnection sqlCeConnection = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "DELETE FROM ScannerEvents WHERE ScannerId = @ScannerId AND EventId = @EventId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);
                cmd.Parameters.AddWithValue("@EventId", eventId);
                sqlCeConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try { sqlCeConnection.Close(); }
                catch { }
            }
        }
        
        /// <summary> 
        /// Select a record from the ScannerEvents table
        /// </summary> 
        public static ScannerEvent GetByScannerId(int scannerId)
        {
            // Stays null when no row matches, which is how callers learn that no row exists.
            ScannerEvent returnObject = null;
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM ScannerEvents WHERE ScannerId = @ScannerId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);
                sqlCeConnection.Open();
                reader = cmd.ExecuteReader();
		// Reads only the first row even when the scanner has several events. With no ORDER BY, the
		// database decides which row comes first.
		if(reader.Read())
                {
                    returnObject = CreateFromReader(reader);
                }
                
                reader.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
		
		// reader is still null when Open or ExecuteReader threw. The empty catch absorbs that so
		// the connection Close below still runs.
		try { reader.Close(); }
                catch { }
		
                try { sqlCeConnection.Close(); }
                catch { }
            }
            return returnObject;
        }
        
        /// <summary> 
        /// Select a record from the ScannerEvents table
        /// </summary> 
        public static ScannerEvent GetByEventId(int eventId)
        {
            // Returns one row for the event, or null. Other scanners tied to the same event are
            // not reported.
            ScannerEvent returnObject = null;
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM ScannerEvents WHERE EventId = @EventId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@EventId", eventId);
                sqlCeConnection.Open();
                reader = cmd.ExecuteReader();
		if(reader.Read())
                {
                    returnObject = CreateFromReader(reader);
                }
                
                reader.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
		
		try { reader.Close(); }
                catch { }
		
                try { sqlCeConnection.Close(); }
                catch { }
            }
            return returnObject;
        }
        
        /// <summary> 
        /// Select a record from the ScannerEvents table
        /// </summary> 
        public static ScannerEvent GetByScannerIdEventId(int scannerId, int eventId)
        {
            // With both ids fixed this looks for one specific pairing, so a non-null result shows
            // that the pair is already stored.
            ScannerEvent returnObject = null;
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM ScannerEvents WHERE ScannerId = @ScannerId AND EventId = @EventId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);
                cmd.Parameters.AddWithValue("@EventId", eventId);
                sqlCeConnection.Open();
                reader = cmd.ExecuteReader();
		if(reader.Read())
                {
                    returnObject = CreateFromReader(reader);
                }
                
                reader.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
		
		try { reader.Close(); }
                catch { }
		
                try { sqlCeConnection.Close(); }
                catch { }
            }
            return returnObject;
        }
        
        /// <summary> 
        /// Insert a record into the ScannerEvents table
        /// </summary> 
        public static ScannerEvent Insert(ScannerEvent scannerEvent)
        {
            // Writes one row from the object's two fields, each passed through the inherited
            // PrepareForSave. Nothing is read back, so the same instance is returned with its
            // fields as they were.
            SqlCeConnection sqlCeConnection = null;
            try
            {
                SqlCeCommand cmd = null;
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "INSERT INTO ScannerEvents (ScannerId, EventId) VALUES (@ScannerId, @EventId)" ;
                cmd.CommandType = System.Data.CommandType.Text;

                cmd.Parameters.AddWithValue("@ScannerId", PrepareForSave(scannerEvent._scannerId));
                cmd.Parameters.AddWithValue("@EventId", PrepareForSave(scannerEvent._eventId));

                sqlCeConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                try { sqlCeConnection.Close(); }
                catch { }
            }
            // Reached only when the INSERT ran without an exception.
            return scannerEvent;
        }
    }
}
