/*
 * Loads and saves ScannerMode records in a SQL Server Compact database through static methods on
 * the collection type. Get and GetByScannerModeId each open their own connection from the
 * inherited ConnectionString, map every result row with ScannerMode.CreateFromReader and return
 * the filled collection. Insert and Update loop over the elements and delegate each one to the
 * single-record ScannerMode methods.
 */
using System;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    /// <summary> 
    /// Collection of ScannerMode objects
    /// </summary> 
    public class ScannerModes : ScannerModesBase
    {
        /// <summary>
        /// Returns all rows, in whatever order the database yields them. An empty table gives an
        /// empty collection, never null.
        /// </summary>
        public static ScannerModes Get()
        {
            ScannerModes scannerModes = new ScannerModes();
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM ScannerModes";
                cmd.CommandType = System.Data.CommandType.Text;
                sqlCeConnection.Open();

                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    ScannerMode _scannerMode = ScannerMode.CreateFromReader(reader);
                    scannerModes.Add(_scannerMode);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // reader is null when Open or ExecuteReader failed. The empty catch absorbs that
                // so the connection still gets closed.
                try { reader.Close(); }
                catch { }
                try { sqlCeConnection.Close(); }
                catch { }
            }
            return scannerModes;
        }

        /// <summary>
        /// Returns a collection although it filters by one id. No match leaves it empty and
        /// duplicate ids give several elements. The id is bound as given, without PrepareForSave.
        /// </summary>
        public static ScannerModes GetByScannerModeId(int ScannerModeId)
        {
            ScannerModes scannerModes = new ScannerModes();
            SqlCeConnection sqlCeConnection = null;
            SqlCeDataReader reader = null;
            try
            {
                sqlCeConnection = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = sqlCeConnection;
                cmd.CommandText = "SELECT * FROM ScannerModes WHERE ScannerModeId = @ScannerModeId";
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.Parameters.AddWithValue("@ScannerModeId", ScannerModeId);
                sqlCeConnection.Open();

                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    ScannerMode _scannerMode = ScannerMode.CreateFromReader(reader);
                    scannerModes.Add(_scannerMode);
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
            return scannerModes;
        }

        /// <summary>
        /// Replaces each element with whatever ScannerMode.Insert returns, in index order, and
        /// returns the caller's own collection. A throw stops the loop, leaving later elements
        /// untouched.
        /// </summary>
        public static ScannerModes Insert(ScannerModes _scannerModes)
        {
            for (int i = 0; i < _scannerModes.Count; i++)
            {
                _scannerModes[i] = ScannerMode.Insert(_scannerModes[i]);
            }
            return _scannerModes;
        }

        /// <summary>
        /// Uses the same in-place loop with ScannerMode.Update. An empty collection is returned
        /// without any calls.
        /// </summary>
        public static ScannerModes Update(ScannerModes _scannerModes)
        {
            for (int i = 0; i < _scannerModes.Count; i++)
            {
                _scannerModes[i] = ScannerMode.Update(_scannerModes[i]);
            }
            return _scannerModes;
        }
    }
}
