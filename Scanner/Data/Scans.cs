/*
 * Reads rows of the Scans table into Scans collections through Scan.CreateFromReader, either
 * unfiltered or filtered by export state, barcode type or exact barcode, and can also count the
 * rows of one barcode type. Each query opens its own connection and closes the reader and
 * connection in finally, swallowing errors there. Failures are rethrown as a plain Exception that
 * keeps the original as InnerException. Insert and Update save a collection one element at a time
 * through Scan.Insert and Scan.Update.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace LorleTec.Obnevio.AccessControl.Scanner.Data
{
    public class ScansBase : ObjectsBase<Scan>
    {
        /// <summary>
        /// A single instance created once when the type initializes and shared by every caller.
        /// </summary>
        public static Scans Empty = new Scans();
    }

    public class Scans : ScansBase
    {
        /// <summary>
        /// Returns every row with no filter. An empty table gives an empty collection, not null.
        /// </summary>
        public static Scans Get()
        {
            Scans scans = new Scans();
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM Scans", cn);
                cmd.CommandType = CommandType.Text;
                cn.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    Scan item = Scan.CreateFromReader(reader);
                    scans.Add(item);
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
                    // reader is null when the failure came before ExecuteReader, and the empty
                    // catch absorbs the error that Close then raises.
                    reader.Close();
                }
                catch { }
                try
                {
                    cn.Close();
                }
                catch { }
            }

            return scans;
        }

        /// <summary>
        /// Exported &lt;&gt; 1 is false for a NULL Exported, so rows with NULL are not returned.
        /// Only barcode types 0, 1 and 2 are included; type 3 is read by the Tornerel methods.
        /// </summary>
        public static Scans GetUnexportedObneVioScans()
        {
            Scans scans = new Scans();
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);
                // Rows with BarcodeTypeId 3 stay out even when unexported, so this query and
                // GetTornerelOfflineScans never return the same row.
                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM Scans WHERE Exported <> 1 AND BarcodeTypeId IN (0,1,2)", cn);
                cmd.CommandType = CommandType.Text;
                cn.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    Scan item = Scan.CreateFromReader(reader);
                    scans.Add(item);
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
                catch { }
                try
                {
                    cn.Close();
                }
                catch { }
            }

            return scans;
        }

        /// <summary>
        /// COUNT always yields one row, so the DBNull check is only a guard. The count covers every
        /// type-3 row, exported or not, because no Exported filter is applied.
        /// </summary>
        public static Int32 GetTornerelOfflineScanCount()
        {
            Int32 count = 0;
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;
            string sql = "";

            try
            {
                cn = new SqlCeConnection(ConnectionString);
                sql = "SELECT COUNT(1) AS ScanCount FROM Scans WHERE BarcodeTypeId = 3";
                SqlCeCommand cmd = new SqlCeCommand(sql, cn);
                cmd.CommandType = CommandType.Text;
                cn.Open();
                reader = cmd.ExecuteReader();
                if (reader.Read() && !reader.IsDBNull(reader.GetOrdinal("ScanCount")))
                {
                    count = reader.GetInt32(reader.GetOrdinal("ScanCount"));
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
                catch { }
                try
                {
                    cn.Close();
                }
                catch { }
            }

            return count;
        }

        /// <summary>
        /// A limit of 0 means no TOP clause and returns all type-3 rows. Any other value is placed
        /// into the text, so a limit of 50 yields SELECT TOP (50) * FROM Scans WHERE BarcodeTypeId
        /// = 3. Because limit is an int, only its digits and sign enter the SQL.
        /// </summary>
        public static Scans GetTornerelOfflineScans(int limit)
        {
            Scans scans = new Scans();
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;
            string sql = "";

            try
            {
                cn = new SqlCeConnection(ConnectionString);
                sql = "SELECT {0} * FROM Scans WHERE BarcodeTypeId = 3";
                // The query has no ORDER BY, so it does not define which rows TOP selects.
                if (limit != 0)
                {
                    sql = String.Format(sql, "TOP (" + limit.ToString() + ")");
                }
                else
                {
                    sql = String.Format(sql, "");
                }

                SqlCeCommand cmd = new SqlCeCommand(sql, cn);
                cmd.CommandType = CommandType.Text;
                cn.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    Scan item = Scan.CreateFromReader(reader);
                    scans.Add(item);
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
                catch { }
                try
                {
                    cn.Close();
                }
                catch { }
            }

            return scans;
        }

        /// <summary>
        /// Returns every scan stored for exactly this barcode, which may be several, or an empty
        /// collection when there are none.
        /// </summary>
        public static Scans GetByBarcode(string barcode)
        {
            Scans scans = new Scans();
            SqlCeConnection cn = null;
            SqlCeDataReader reader = null;

            try
            {
                cn = new SqlCeConnection(ConnectionString);
                SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM Scans WHERE Barcode = @Barcode", cn);
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.AddWithValue("@Barcode", barcode);
                cn.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    Scan item = Scan.CreateFromReader(reader);
                    scans.Add(item);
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
                catch { }
                try
                {
                    cn.Close();
                }
                catch { }
            }

            return scans;
        }


        /// <summary>
        /// Each slot is replaced with what Scan.Insert returns, and the calls share no transaction.
        /// If one call fails partway, earlier calls have already run and their slots are replaced,
        /// while later slots are untouched.
        /// </summary>
        public static Scans Insert(Scans scans)
        {
            for (int i = 0; i < scans.Count; i++)
                scans[i] = Scan.Insert(scans[i]);
            return scans;
        }

        /// <summary>
        /// Follows the same per-element pattern as Insert, calling Scan.Update for each index in
        /// order.
        /// </summary>
        public static Scans Update(Scans scans)
        {
            for (int i = 0; i < scans.Count; i++)
                scans[i] = Scan.Update(scans[i]);
            return scans;
        }
    }
}
