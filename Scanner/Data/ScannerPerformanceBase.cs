/*
 * Maps the ScannerPerformances table, whose rows each pair a ScannerId with a PerformanceId, to
 * ScannerPerformance objects in a SQL Server Compact database. Every static method builds a fresh
 * connection from the inherited ConnectionString, binds its ids as parameters and executes one
 * statement. It then closes the connection in finally, on both success and failure. The Get
 * methods materialize at most the first matching row through CreateFromReader, and the Delete
 * methods remove all matching rows. Insert stores one object's two ids. Any database error is
 * rethrown as a plain Exception with the original as InnerException.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary> 
    /// Class that represents a record in the 'ScannerPerformances' table 
    /// </summary> 
    public class ScannerPerformanceBase : ObjectBase
    {
        /// <summary>
        /// Holds the scanner id. It is internal so CreateFromReader and Insert can use the field
        /// itself rather than the property.
        /// </summary>
        internal int _scannerId;
        public int ScannerId
        {
            get { return _scannerId; }
            set { _scannerId = value; }
        }
        /// <summary>
        /// Holds the performance id. Like the scanner id it stays 0 when the row's column is NULL.
        /// </summary>
        internal int _performanceId;
        public int PerformanceId
        {
            get { return _performanceId; }
            set { _performanceId = value; }
        }
        
        /// <summary> 
        /// Create a ScannerPerformance object from the current row in the reader.
        /// </summary> 
        internal static ScannerPerformance CreateFromReader(SqlCeDataReader reader)
        {
            // Creates the ScannerPerformance subclass so lookups can return it as is. A NULL
            // column is skipped and leaves the int default of 0, so a stored 0 and a NULL cannot
            // be told apart. A column missing from the result makes GetOrdinal throw.
            ScannerPerformance retVal = new ScannerPerformance();
            if (!reader.IsDBNull(reader.GetOrdinal("ScannerId"))) retVal._scannerId = reader.GetInt32(reader.GetOrdinal("ScannerId"));
            if (!reader.IsDBNull(reader.GetOrdinal("PerformanceId"))) retVal._performanceId = reader.GetInt32(reader.GetOrdinal("PerformanceId"));
            return retVal;
        }
        
        /// <summary> 
        /// Delete records in the ScannerPerformances table
        /// </summary> 
        public static void DeleteByScannerId(int scannerId)
        {
            // Removes all rows for this scanner across every performance. The affected-row count
            // is ignored, so no match is not reported.
            SqlCeConnection sqlCeConnection = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "DELETE FROM ScannerPerformances WHERE ScannerId = @ScannerId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);
                sqlCeConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The original SqlCeException travels as InnerException under a new Exception with
                // the same message.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // The connection is null only if its constructor failed. The empty catch absorbs
                // that and any Close error so the exception in flight keeps propagating.
                try { sqlCeConnection.Close(); }
                catch { }
            }
        }
        
        /// <summary> 
        /// Delete records in the ScannerPerformances table
        /// </summary> 
        public static void DeleteByPerformanceId(int performanceId)
        {
            // Keyed on PerformanceId alone, so the rows linking every scanner to this performance
            // are deleted.
            SqlCeConnection sqlCeConnection = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "DELETE FROM ScannerPerformances WHERE PerformanceId = @PerformanceId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@PerformanceId", performanceId);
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
        /// Delete records in the ScannerPerformances table
        /// </summary> 
        public static void DeleteByScannerIdPerformanceId(int scannerId, int performanceId)
        {
            // Both ids must match, so only this exact pairing is removed. Other rows for the
            // scanner or the performance remain.
            SqlCeConnection sqlCeConnection = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "DELETE FROM ScannerPerformances WHERE ScannerId = @ScannerId AND PerformanceId = @PerformanceId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);
                cmd.Parameters.AddWithValue("@PerformanceId", performanceId);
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
        /// Select a record from the ScannerPerformances table
        /// </summary> 
        public static ScannerPerformance GetByScannerId(int scannerId)
        {
            // Remains null when nothing matches, and that null is the method's "not found" result.
            ScannerPerformance returnObject = null;
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM ScannerPerformances WHERE ScannerId = @ScannerId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);
                sqlCeConnection.Open();
                reader = cmd.ExecuteReader();
		// Only the first row is built, even if the scanner is tied to several performances.
		// Without ORDER BY, which row that is depends on the database.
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
		
		// When Open or ExecuteReader threw, reader is still null. The empty catch absorbs that so
		// the connection Close below is reached.
		try { reader.Close(); }
                catch { }
		
                try { sqlCeConnection.Close(); }
                catch { }
            }
            return returnObject;
        }
        
        /// <summary> 
        /// Select a record from the ScannerPerformances table
        /// </summary> 
        public static ScannerPerformance GetByPerformanceId(int performanceId)
        {
            // Returns a single row for the performance, or null. Further scanners tied to it are
            // not returned.
            ScannerPerformance returnObject = null;
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM ScannerPerformances WHERE PerformanceId = @PerformanceId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@PerformanceId", performanceId);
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
        /// Select a record from the ScannerPerformances table
        /// </summary> 
        public static ScannerPerformance GetByScannerIdPerformanceId(int scannerId, int performanceId)
        {
            // Filters on both ids, so a non-null result means that exact pairing is stored.
            ScannerPerformance returnObject = null;
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM ScannerPerformances WHERE ScannerId = @ScannerId AND PerformanceId = @PerformanceId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerId", scannerId);
                cmd.Parameters.AddWithValue("@PerformanceId", performanceId);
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
        /// Insert a record into the ScannerPerformances table
        /// </summary> 
        public static ScannerPerformance Insert(ScannerPerformance scannerPerformance)
        {
            // Inserts one row from the object's fields and reads nothing back. The returned object
            // is the one passed in, with its fields as they were.
            SqlCeConnection sqlCeConnection = null;
            try
            {
                SqlCeCommand cmd = null;
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "INSERT INTO ScannerPerformances (ScannerId, PerformanceId) VALUES (@ScannerId, @PerformanceId)" ;
                cmd.CommandType = System.Data.CommandType.Text;

                // Both ids go through the inherited PrepareForSave before binding, while the
                // Delete and Get methods bind their ids directly.
                cmd.Parameters.AddWithValue("@ScannerId", PrepareForSave(scannerPerformance._scannerId));
                cmd.Parameters.AddWithValue("@PerformanceId", PrepareForSave(scannerPerformance._performanceId));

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
            // Returned only when ExecuteNonQuery completed without throwing.
            return scannerPerformance;
        }
    }
}
